/// <summary>
/// Stages on offer; a panel shows the name upper-cased, as WAREHOUSE or CITY.
/// </summary>
public enum StageType
{
    Warehouse,
    City
}
