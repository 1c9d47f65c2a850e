/*
 * Pairs an image name with a texture index and a drawing scale.
 */
using Microsoft.Xna.Framework.Graphics;
namespace Toy_Blast
{
    struct Mapping_Image
    {
        public string image_name;
        public int texture_index;
        public float scale;
    }
}
