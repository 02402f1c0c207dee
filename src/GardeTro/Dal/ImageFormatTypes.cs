namespace GardeTro.Dal
{
    /// <summary>
    /// How a menu image is kept; the menu boxes show an inline image only for LocalPngSingleWebFile.
    /// </summary>
    public enum ImageFormatTypes
    {
        None = 0,
        LocalPngSingleWebFile = 1
    }
}
