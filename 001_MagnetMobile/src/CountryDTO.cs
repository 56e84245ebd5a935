namespace Magnet.Mobile
{
    /// <summary>
    /// Country entry; Code is a string, separate from the int CountryCode enum.
    /// </summary>
    public class CountryDTO
    {
        #region ctor

        public CountryDTO()
        {
            
        }

        #endregion

        #region Properties

        public int ID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }

        #endregion
    }
}
