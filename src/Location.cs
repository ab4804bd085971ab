/// <summary>
/// Pairs a country code with a city and has a setter for each; unlike the other data classes, it
/// has no Serializable attribute.
/// </summary>
public class Location
{
    #region Properties

    public string countryCode;
    public string city;

    #endregion

    #region Public methods

    public Location(string countryCode, string city)
    {
        this.countryCode = countryCode;
        this.city = city;
    }

    public void SetCountryCode(string countryCode)
    {
        this.countryCode = countryCode;
    }

    public void SetCity(string city)
    {
        this.city = city;
    }

    #endregion
}
