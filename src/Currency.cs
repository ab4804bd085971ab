/*
 * Amount held in one currency code; decreases stop at zero while increases have no upper bound.
 */
using System;

[Serializable]
public class Currency
{
    #region Properties

    public CurrencyCode code;
    public int value;

    #endregion

    #region Constructors

    public Currency(CurrencyCode code, int value = 0)
    {
        this.code = code;
        this.value = value;
    }

    #endregion

    #region Public methods

    public void SetValue(int value)
    {
        this.value = value;
    }

    public void DecreaseValue(int amount = 1)
    {
        // Clamped at zero: a value of 3 decreased by 5 becomes 0.
        this.value = Math.Max(value - amount, 0);
    }

    public void IncreaseValue(int amount)
    {
        value += amount;
    }

    #endregion
}
