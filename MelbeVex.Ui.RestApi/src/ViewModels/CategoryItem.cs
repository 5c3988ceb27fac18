namespace MelbeVex.Ui.RestApi.ViewModels
{
    /// <summary>
    /// Represents a category item for display in the UI grid
    /// </summary>
    public class CategoryItem
    {
        /// <summary>
        /// Internal category ID (CatId)
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// LANROTRO external category ID (ExtCatId)
        /// </summary>
        public int? ExternalCategoryId { get; set; }

        /// <summary>
        /// Display name for the category (CatDescription)
        /// </summary>
        public string DisplayName { get; set; }
    }
}
