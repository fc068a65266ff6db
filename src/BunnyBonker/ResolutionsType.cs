/*
 * Two resolutions; Default_800x480 is 0, the enum default.
 */
namespace BunnyBonker
{
    public enum ResolutionsType
    {
        Default_800x480,
        Mid_1280x1024
    }
}
