/*
 * Event kinds EventManager keys its listeners by; only language change exists.
 */
namespace ShadowPlay.Util
{
    public enum EventType
    {
        LanguageChange
    }
}
