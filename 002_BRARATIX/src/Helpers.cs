namespace BRARATIX
{
    /// <summary>
    /// A static class that holds helper object and/or methods
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Finds a resource as its key
        /// </summary>
        /// <param name="resource">The key we search for</param>
        /// <returns>The invariant string value of the resource</returns>
        public static string FindResource(string resource)
        {
            // Throws NullReferenceException when the key is not in the application resources,
            // because the indexer returns null.
            return System.Windows.Application.Current.Resources[resource].ToString();
        }
    }
    
}
