/*
 * Bounded value such as battery or lives: SetInitialValue sets both the maximum and the current
 * value, and IncreaseValue clamps at the maximum, while DecreaseValue and IncreasePercentage apply
 * no bound.
 */
using System;

[Serializable]
public class Stat 
{
    #region Properaties

    public StatType type;
    public float maxValue;
    public float value;

    #endregion

    #region Constructors

    public Stat(StatType type)
    {
        this.type = type;
    }

    public Stat(StatType type, float value)
    {
        this.type = type;
        SetInitialValue(value);
    }

    #endregion

    #region Getters and setters

    /// <summary>
    /// For value 50 and maxValue 200 this gives 25; the one-argument constructor leaves maxValue at
    /// 0, which makes the division NaN or infinite.
    /// </summary>
    public float CurrentPercentage => (value/maxValue) * 100;
    public bool HasAny => value > 0;

    #endregion

    #region Public methods

    public void SetInitialValue(float value)
    {
        maxValue = value;
        this.value = value;
    }

    public void IncreaseValue(float amount)
    {
        value += amount;
        if (value > maxValue)
        {
            value = maxValue;
        }
    }

    public void DecreaseValue(int amount)
    {
        value -= amount;
    }

    public void IncreasePercentage(int percentage)
    {
        value += maxValue * (percentage / 100f);
    }

    #endregion
}
