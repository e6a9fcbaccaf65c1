namespace Core
{
    /// <summary>
    /// Filter groups that authorized stores are sorted into on the stores map. The numbers index
    /// the filter flags, labels and pin colours, and stay below the clinic groups (11 to 14).
    /// </summary>
    public enum StoreTypeFilterEnum
    {
        All = 0,
        GroceryStore = 1,
        GrocerWithPharmacy = 2,
        Pharmacy = 3,
        ExemptFormulaGrocer = 4,
        FarmersMarketNPOnly = 5,
        FarmersMarket = 6
    }
}
