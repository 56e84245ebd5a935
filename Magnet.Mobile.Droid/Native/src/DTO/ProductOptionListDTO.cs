/*
 * Carries one product option together with an optional size ID and the integer option values
 * chosen for it.
 */
using System.Collections.Generic;

namespace Magnet.Mobile.DTO
{
	public class ProductOptionListDTO
	{
		public int? ProductSizeID { get; set; }
		public ProductOptionDTO ProductOption { get; set; }

		public List<int> SelectedOptionValues { get; set; }
	}
}
