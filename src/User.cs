/*
 * Account identity with id, creation time and name; the empty constructor leaves the strings null
 * and createdAt at DateTime.MinValue.
 */
using System;

[Serializable]
public class User
{
    #region Properties

    public string id;
    public DateTime createdAt;
    public string name;

    #endregion

    #region Constructors

    public User()
    {
    }

    public User(
        string id,
        DateTime createdAt,
        string name
    )
    {
        this.id = id;
        this.createdAt = createdAt;
        this.name = name;
    }

    #endregion
}
