namespace GardeTro.Library
{
    /// <summary>
    /// One section link of HashRouteHeaders.
    /// </summary>
    public class HashRouteHeaderItem
    {
        public bool IsActive { get; set; }
        public string SectionHashTag { get; set; }
        public string SectionTitle { get; set; }
    }
}
