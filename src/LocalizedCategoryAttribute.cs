using System.ComponentModel;

namespace puzzle_generator
{
    /// <summary>
    /// A category whose text is the strings resource of the given key.
    /// </summary>
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute(string resourceKey)
            : base(resourceKey)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return strings.ResourceManager.GetString(value, strings.Culture);
        }
    }
}
