/*
 * A light company record holding the ID, the name and five image data strings: splash, icon, logo,
 * header and background.
 */
namespace Magnet.Mobile.DTO
{
    public class CompanyPreviewDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string SplashImageData { get; set; }
        public string IconImageData { get; set; }
        public string LogoImageData { get; set; }
        public string HeaderImageData { get; set; }
        public string BackgroundImageData { get; set; }
    }
}
