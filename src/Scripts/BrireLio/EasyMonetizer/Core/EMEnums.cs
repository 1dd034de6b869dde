namespace BrireLio.EasyMonetizer
{
    public enum BannerSizes { SMART, STANDARD }

    public enum BannerPositions { TOP, BOTTOM }

    public enum BrandNames { BrireLio, Taldatec }

    public enum IconPosition { TopLeft, TopRight, BottomLeft, BottomRight }
}
