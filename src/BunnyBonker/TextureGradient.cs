/*
 * Gradient colours are numbered 0 to 10, with None set apart at 255.
 */
namespace BunnyBonker
{
    public enum TextureGradient
    {
        Beige=0,
        Light_Purple,
        Orange,
        Green,
        Yellow,
        Pink,
        Red,
        Black,        
        Gold,
        Dark_Purple,
        Silver,


        None=255
    }
}
