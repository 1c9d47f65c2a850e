/*
 * A 2x2 obstacle anchored at `(row, col)` and drawn at the corner shared by its four cells. A hit
 * on any of those cells moves it through three ring stages, with at most one stage per `Reset`
 * call. Every stage plays a stone effect. The third hit also queues a ring collection and blanks
 * all four cells. `Reset` must run between hits for the next stage to take effect.
 */
using Microsoft.Xna.Framework;
using Shared;
using Microsoft.Xna.Framework.Graphics;

namespace Toy_Blast.Code_Files
{
    class Statue:StaticThing
    {
        Vector2 position;
        string current_index;
        bool is_index_set;

        /// <summary>
        /// Each point stores the row in X and the column in Y, matching how `CheckForAdjacent` and
        /// the blanking loop index `_matrix`.
        /// </summary>
        Point[] _listOfPoint = new Point[4];
        public Statue(int _row , int _col)
        {
            _listOfPoint[0] = new Point(_row, _col);
            _listOfPoint[1] = new Point(_row, _col+1);
            _listOfPoint[2] = new Point(_row+1, _col);
            _listOfPoint[3] = new Point(_row+1, _col+1);
            // For row 0 and col 0 this gives `(leftGap + imageWidth, upperGap + imageHeight)`, the
            // centre of the 2x2 block.
            position = new Vector2(GamePlay.leftGap + (_col + 1)*GamePlay.imageWidth, GamePlay.upperGap + (_row + 1)*GamePlay.imageHeight );
            current_index = "Fixed_Ring_One";
        }
        public void Reset()
        {
            is_index_set = false;
        }
        /// <summary>
        /// Returns true only on the hit that completes the third stage; earlier stages and repeat
        /// hits before `Reset` return false.
        /// </summary>
        public bool CheckForAdjacent(int _row , int _col,string _color="")
        {
            if (!is_index_set)
            {
                for (int i = 0; i < _listOfPoint.Length; i++)
                {
                    if (_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y)
                    {
                        // Filled by `ResourcesToCollect` when rings are still to be collected in
                        // this level.
                        int group_id = -1;
                        //set the index of next statue
                        if (current_index == "Fixed_Ring_One")
                        {
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("stone", position));
                            current_index = "Fixed_Ring_Two";
                            is_index_set = true;
                        }
                        else if (current_index == "Fixed_Ring_Two")
                        {
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("stone", position));
                            current_index = "Fixed_Ring_Three";
                            is_index_set = true;
                        }
                        else if (current_index == "Fixed_Ring_Three")
                        {
                            GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("stone", position));
                            is_index_set = true;
                            if (GamePlay.Instance.ResourcesToCollect("Ring" , out group_id))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(position, group_id, 0));
                            }
                            for (int j = 0; j < _listOfPoint.Length; j++)
                            {
                                // Frees all four covered cells so other blocks can use them.
                                GamePlay._matrix[_listOfPoint[j].X,_listOfPoint[j].Y] = "Blank";
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        internal void Draw(SpriteBatch spriteBatch)
        {
            string image_name = GamePlay.Instance._image_mapping_data[current_index].image_name;
            // Uses asset 13, shifts the sprite 5 pixels down and draws it at a fixed scale of 0.6,
            // independent of orientation.
            spriteBatch.Draw(GamePlay.Instance._assets[13], position + new Vector2(0,5) , GamePlay._sprites[image_name]._source, Color.White, GamePlay._sprites[image_name].angle, GamePlay._sprites[image_name].center, 0.6f,SpriteEffects.None, 0);
        }
    }
}
