namespace IxvoLia.View.Shared
{
    /// <summary>
    /// Handler of <see cref="NavigationBoreView.BoreChanged"/>.
    /// </summary>
    public delegate void BoreNavigationEventHandler(object sender, BoreNavigationEventArgs e);
}
