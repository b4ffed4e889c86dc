/*
 * Lists mission identifiers: real missions take 0 to 3, and Any takes 1000.
 */
namespace Research {
    public enum MissionId {
        Paris   = 0,
        Berlin  = 1,
        Atlantis = 2,
        Area51  = 3,
        Any     = 1000,
    }
}
