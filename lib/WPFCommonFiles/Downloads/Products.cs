namespace Downloads
{
    /// <summary>
    /// The products that asset-store downloads are made for.
    /// </summary>
    public enum Products
    {
        Product
    }
}
