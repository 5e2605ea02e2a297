/// <summary>
/// A hunting region as the RegionData file lists it (DataReader.LoadRegionResources).
/// </summary>
public class RegionData
{
    public string RegionName;
    public string Tips;
}
