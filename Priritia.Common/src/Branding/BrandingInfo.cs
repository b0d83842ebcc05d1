namespace Priritia.DesktopSearch.Branding
{
    /// <summary>
    /// The names under which the product appears and keeps its profile.
    /// </summary>
    public static class BrandingInfo
    {
        public const string CompanyName = "Priritia";
        public const string ProductName = "Priritia Desktop Search";
    }
}
