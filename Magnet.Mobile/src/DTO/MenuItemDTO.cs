/*
 * Menu entry pairing an item type with a title and icon.
 */
using System;

namespace Magnet.Mobile.DTO
{
    class MenuItemDTO
    {
        public MenuItemType Type { get; set; }

        public string Title { get; set; }

        public string Icon { get; set; }
    }
}
