/*
 * Groups the signed-in user, stored player data, inventory and the coin balance, which starts at
 * zero CO.
 */
using System;

[Serializable]
public class Player
{
    #region Properties

    public User user = new User();
    public PlayerData playerData = new PlayerData();
    public Inventory inventory = new Inventory();
    public Currency coins = new Currency(CurrencyCode.CO, 0);

    #endregion
}
