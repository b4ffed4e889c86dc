/*
 * Pickup types; All matches any pickup, but never a collected resource value.
 */
namespace Tracking
{
    public enum ResourcePickupType
    {
        All,
        Health,
        Experience,
        Currency,
    }
}
