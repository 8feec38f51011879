/*
 * An empty TVGDefine namespace, and Globals.Quality naming CatQuality.A PURPLE.
 */
namespace TVGDefine
{
}

namespace Globals
{
    public static class Quality
    {
        public const CatQuality PURPLE = CatQuality.A;
    }
}
