/*
 * State of a single play: battery and lives as stats, coins earned and elapsed time; Init resets
 * them from Config.rulesData.
 */
using System;

[Serializable]
public class Play
{
    #region Properties

    public Stat battery;
    public Stat lives;
    public Currency coins;
    public int time;
    public DroneStatsData droneStatsData;

    #endregion

    #region Constructors

    public Play()
    {
        battery = new Stat(StatType.Battery, 0);
        lives = new Stat(StatType.Life, 0);
        coins = new Currency(CurrencyCode.CO, 0);
        time = 0;
        droneStatsData = new DroneStatsData();
    }

    #endregion

    #region Getters and setters

    public bool NoLives => lives.value <= 0;

    #endregion

    #region Public methods

    public void Init()
    {
        // SetInitialValue sets both the maximum and the current value, so battery starts full at
        // initialBattery; Config.Init must run first.
        battery.SetInitialValue(Config.rulesData.initialBattery);
        lives.SetInitialValue(Config.rulesData.initialLives);
        coins.SetValue(0);
        time = 0;
    }

    #endregion
}
