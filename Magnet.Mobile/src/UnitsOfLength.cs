/*
 * Lists distance units; Miles is zero and therefore the default value.
 */
namespace Magnet.Mobile
{
    public enum UnitsOfLength
    {
        Miles,
        Kilometer,
        NauticalMiles
    }
}
