/*
 * Plain data holder for one list row's display name and icon.
 */
namespace Magnet.Mobile.DTO
{
    public class InformationListViewDTO
    {
        public string Name { get; set; }

        public string Icon { get; set; }
    }
}
