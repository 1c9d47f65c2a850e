/*
 * A breakable coin item that sits fixed on one grid cell. Each adjacent hit in
 * CheckForAdjacentColor moves it one stage from Fixed_Coin_One through Fixed_Coin_Four. In the
 * last stage it plays a looping fly-coin animation. One more hit sets Matrix_value to "". The next
 * Update call then sends a coin toward a matching target, blanks the cell and removes the item
 * from the fixed-item list. All drawing happens in DrawUpperLayer, so the coin and any bubble
 * overlay appear above the normal board layer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Toy_Blast;
using Toy_Blast.Code_Files;
using Toy_Blast.Code_Files.Fixed_Items;
using TweenAccesors;
using TweenEngine;

namespace Panda_Farm_Rescue.Toy_Blast_Mode.Fixed_Items
{
    class FixedCoin : FixedGrid
    {
        /// <summary>
        /// Counts Update calls between animation frames; the frame advances on every third call.
        /// </summary>
        private int delay;
        int frame;
        public FixedCoin(int _row, int _col, string _matrix_value)
        {
            frame = 1;

            Row = _row;
            Col = _col;
            Matrix_value = _matrix_value;
            // Centre of the cell; for example, col 2 gives leftGap + 2.5 * imageWidth.
            Fixed_position = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            // The stage's scale and image name come from the same mapping entry, so every
            // Matrix_value used here needs a key in _image_mapping_data.
            Image = new TweenTexture2D(GamePlay.Instance._assets[5], Fixed_position, new Vector2(GamePlay.Instance._image_mapping_data[Matrix_value].scale, GamePlay.Instance._image_mapping_data[Matrix_value].scale), 0, Color.White, GamePlay.Instance._image_mapping_data[Matrix_value].image_name);
        }
        /// <summary>
        /// remove_element must be this item's own index in _list_of_fixed_items, because the ""
        /// branch removes by that index.
        /// </summary>
        public override void Update(int remove_element)
        {
            if (Matrix_value == "Fixed_Coin_Four")
            {
                // With the limit at 2, calls 1 and 2 only count up and call 3 advances the frame.
                if (delay < 2) { delay++; return; }
                delay = 0;
                if (frame < 7)
                {
                    frame++;
                }
                else
                {
                    frame = 1;
                }
                // Frames cycle fly_coin_1 to fly_coin_7, then wrap back to 1.
                Image.SetImagename("fly_coin_" + frame);
            }
            else if(Matrix_value == "")
               {
                // The removal is delayed until the Update after the final hit, not done inside
                // CheckForAdjacentColor.
                int target_index = -1;
                if (GamePlay.Instance.ResourcesToCollect("Fixed_Coin_Four", out target_index))
                {
                    // Flies a fly_coin_1 image from the coin to the target slot only when
                    // Fixed_Coin_Four is one of the level's targets.
                    GamePlay.Instance._listOfCollect.Add(new Collect(Image.getPosition(), target_index, 5, "fly_coin_1", 0.35f));
                }
                // After the cell is set to Blank, later checks treat it as empty.
                GamePlay._matrix[Row, Col] = "Blank";
                GamePlay.Instance._list_of_fixed_items.RemoveAt(remove_element);
            }
        }
        /// <summary>
        /// Left empty because the coin is drawn only on the upper layer.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }
        public override void UpdateConfiguration()
        {
        }
        public override void DrawUpperLayer(SpriteBatch spriteBatch)
        {
            Image.Draw(spriteBatch);
            // Draws a bubble over the coin while the bubble matrix still marks this cell.
            if (GamePlay.Instance._Bubble_matrix[Row, Col])
            {
                spriteBatch.Draw(GamePlay.Instance._assets[13], Image.getPosition(), GamePlay._sprites["Bubble"]._source, Color.White, GamePlay._sprites["Bubble"].angle, GamePlay._sprites["Bubble"].center, GamePlay.Instance._image_mapping_data["Bubble"].scale * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0);
            }
        }
        /// <summary>
        /// Only claims a hit on its own cell. Returning true makes Block.DeleteBlockFromList stop
        /// before it tries elements or clears the cell.
        /// </summary>
        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            if (_row == Row && _col == Col)
            {
                if (Matrix_value == "Fixed_Coin_One")
                {
                    Matrix_value = "Fixed_Coin_Two";
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("ice", Image.getPosition()));
                    Image.SetImagename(GamePlay.Instance._image_mapping_data[Matrix_value].image_name);
                }
                else if (Matrix_value == "Fixed_Coin_Two")
                {
                    Matrix_value = "Fixed_Coin_Three";
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("ice", Image.getPosition()));
                    Image.SetImagename(GamePlay.Instance._image_mapping_data[Matrix_value].image_name);
                }
                else if (Matrix_value == "Fixed_Coin_Three")
                {
                    Matrix_value = "Fixed_Coin_Four";
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("ice", Image.getPosition()));
                    Image.SetImagename(GamePlay.Instance._image_mapping_data[Matrix_value].image_name);
                }
                else
                {
                    // A hit in stage Four, or in any other value, marks the coin for removal on
                    // the next Update.
                    Matrix_value = "";
                }
                // Marking the cell as touched makes any later DeleteBlockFromList call for this
                // cell return at once, so one cascade advances the coin by only one stage.
                GamePlay.Instance._is_adjacent_touch[Row, Col] = true;
                return true;
            }
            return false;
        }
    }
}
