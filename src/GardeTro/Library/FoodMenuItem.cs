/*
 * Holds plain settable values a JSON serializer can fill: per row, two price-and-label pairs, a
 * section tag, an image path and a sold-out flag, with no behaviour of its own.
 */
namespace GardeTro.Library
{
    /// <summary>
    /// One row of a deluxe menu JSON file.
    /// </summary>
    public class FoodMenuItem
    {
        public string ImagePathAndFile { get; set; }
        public string MenuCardDescriptShort { get; set; }
        public string MenuCardDescript { get; set; }
        public string SectionHashTag { get; set; }
        public decimal Price { get; set; }
        public decimal Price2 { get; set; }
        public string PriceLabel { get; set; }
        public string Price2Label { get; set; }
        public string CurrencySymbol { get; set; }
        public bool IsSoldOut { get; set; }
    }
}
