/*
 * Analytics user gender values; None is 0, so it is the enum's default.
 */
namespace Analytics
{
    public enum UserGender
    {
        None = 0,
        Male,
        Female
    };
}
