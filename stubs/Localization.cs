// Stand-in for Unity's Localization package (UnityEngine.Localization): the type alone,
// since the research code only declares fields of it.
namespace UnityEngine.Localization
{
    /// <summary>
    /// Has no members, unlike Unity's LocalizedString.
    /// </summary>
    public class LocalizedString
    {
    }
}
