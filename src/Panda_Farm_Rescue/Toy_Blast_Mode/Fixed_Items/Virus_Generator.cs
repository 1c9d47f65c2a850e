/*
 * A fixed virus-generator cell whose animation is one static Xml_Animation shared by all
 * instances. Only the instance that creates the animation updates it, so it plays at one speed
 * however many generators exist. Every instance draws it at its own cell.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Toy_Blast;
using Toy_Blast.Code_Files.Fixed_Items;
using TweenAccesors;

namespace Panda_Farm_Rescue.Toy_Blast_Mode.Fixed_Items
{
    class Virus_Generator : FixedGrid
    {
        /// <summary>
        /// Shared by every generator, so each frame is drawn once per instance.
        /// </summary>
        public static Xml_Animation _animation;
        bool isUpdate;
        public Virus_Generator(int _row, int _col)
        {
            isUpdate = false;
            Object_in_list = object_index_counter;
            object_index_counter++;
            Matrix_value = "Fixed_Igloo";
            // Only the first instance built while the field is null gets isUpdate, so the shared
            // animation is advanced once per tick.
            if (_animation == null)
            {
                isUpdate = true;
                _animation = new Xml_Animation(_row, _col, "virus", true, false);
            }
            // Cell centre moved 2.5 pixels down.
            Fixed_position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2 +2.5f);
        }
        public override void Update(int remove_element)
        {
            if (isUpdate)
            {
                _animation.Update();
            }
        }
        public override void DrawUpperLayer(SpriteBatch spriteBatch)
        {
            // Draws at half scale.
            _animation.Draw(spriteBatch, 0, Fixed_position,0.5f);
        }
    }
}
