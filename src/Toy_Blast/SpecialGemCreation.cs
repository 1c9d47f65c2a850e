/*
 * Animates a set of matched blocks flying into one target cell and then either places a special
 * gem there or, in merge mode, fires a combined power. The constructor clears the source cells at
 * once, queues their collect effects and starts one tween per block. `Update` is polled each frame
 * and, once the tracked tween reaches the target, finishes the action and removes this object from
 * `GamePlay.Instance._listOfSpecialCreate` at the index it is given. `Draw` renders a backing
 * sprite under each moving piece, then the pieces themselves.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
    /// <summary>
    /// Each instance holds one tween per block, so the arrays are sized and indexed in step with
    /// the constructor's block list.
    /// </summary>
    class SpecialGemCreation : StaticThing
    {
        /// <summary>
        /// Pixel centre of the target cell, used both as the tween destination and as the arrival
        /// test in `Update`.
        /// </summary>
        Vector2 final;
        /// <summary>
        /// Each tween keeps the block's former matrix name as `_imageName`, which `Draw` and
        /// `CheckForCollect` look up after the cell itself has been blanked.
        /// </summary>
        TweenTexture2D[] _tweens_object;
        string gemType;
        int _row, _col;
        bool _is_merge_special;
        string color;
        /// <summary>
        /// Alpha applied to the backing sprite in `Draw`: 0 hides it during a merge, 1 shows it
        /// otherwise.
        /// </summary>
        float transparency;
        public SpecialGemCreation(List<Block> _blocks,int _finalRow,int _finalCol,string _specialType,bool is_merge_special=false,string _color="")
        {
            _is_merge_special = is_merge_special;
            // Cell centre in pixels, for example column 2 with `imageWidth` 80 gives x = `leftGap`
            // + 160 + 40.
            final = new Vector2(GamePlay.leftGap + _finalCol * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                                GamePlay.upperGap + _finalRow * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            color = _color;
            _row = _finalRow;
            _col = _finalCol;
            gemType = _specialType;
            _tweens_object = new TweenTexture2D[_blocks.Count];
            // Only a normal creation collects the consumed blocks here; a merge collects per power
            // type later, in `Update`.
            if (!is_merge_special)
            {
                int _index = -1;
                float _delay = 0.0f;
                for (int i = 0; i < _blocks.Count; i++)
                {
                    // `ResourcesToCollect` decides from the block's current name whether it counts
                    // toward a goal, so it must run before the cell is overwritten with "Blank"
                    // below.
                    if(GamePlay.Instance.ResourcesToCollect(GamePlay._matrix[_blocks[i].Row,_blocks[i].Col],out _index))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_blocks[i].Row, _blocks[i].Col, _index,_delay,true,true));
                        // Each collected block starts 2.5 later than the previous one, giving
                        // delays 0, 2.5, 5 and so on.
                        _delay += 2.5f;
                    }
                }
            }
            for(int i = 0; i < _tweens_object.Length; i++)
            {

                // The tween must be built while the matrix still holds the block name, because
                // that name becomes the tween's image name.
                _tweens_object[i] = new TweenTexture2D(GamePlay.Instance.screenManager.blank,
                                                       new Vector2(GamePlay.leftGap + _blocks[i].Col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                                                                  GamePlay.upperGap + _blocks[i].Row * GamePlay.imageHeight + GamePlay.imageHeight / 2),
                                                       new Vector2(0, 0),
                                                       0.0f, 
                                                       Color.White,
                                                       GamePlay._matrix[_blocks[i].Row,_blocks[i].Col]);
                // The source cell is emptied immediately, so the board treats it as free while the
                // piece is still shown flying.
                GamePlay._block_type_matrix[_blocks[i].Row, _blocks[i].Col] = "";
                GamePlay._matrix[_blocks[i].Row, _blocks[i].Col] = "Blank";
                GamePlay.Instance._bombMovesMatrix[_blocks[i].Row, _blocks[i].Col] = -1;
                // All pieces head to `final` over 0.5 with an ease-in-back curve, so they arrive
                // together.
                GamePlay.Instance.UpdateTween(_tweens_object[i], 1, 0.5f, final, TweenEquations.easeInBack);
            }

            if(is_merge_special)
            {
                AudioManager.PlaySound("merge");
                transparency = 0.0f;
            }
            else
            {
                transparency = 1.0f;
            }
        }
        /// <summary>
        /// `remove` must be this object's current index in `_listOfSpecialCreate`, because
        /// completion deletes that entry. The check reads `_tweens_object[1]`, so at least two
        /// blocks are required; all tweens share a duration, so one arrival stands for all of them.
        /// </summary>
        public void Update(int remove)
        {
            if(_is_merge_special)
            {
                if(_tweens_object[1].getPosition()==final)
                {
                    //Activating The Special Gem
                    GamePlay.Instance.Merge_Power_Action(gemType, _row, _col, color);
                    if(gemType== "Move_Cross_Blast")
                        AudioManager.PlayEffect("effect_hyper");
                    float _delay = 0.0f;
                    for (int i = 0; i < _tweens_object.Length; i++)
                    {
                        // Delays rise 0, 2.5, 5 and so on, one step per merged piece, matching the
                        // stagger used in the constructor.
                        CheckForCollect(_tweens_object[i]._imageName, _delay);
                        _delay += 2.5f;
                    }
                    GamePlay.Instance._listOfSpecialCreate.RemoveAt(remove);
                }
            }
            else
            {
                if (_tweens_object[1].getPosition() == final)
                {
                    // Writes the new special gem into the target cell and resets that cell's block
                    // type.
                    GamePlay._matrix[_row, _col] = gemType;
                    GamePlay._block_type_matrix[_row, _col] = "";
                    // "Move_Cat" is collected and shown with particles, then the cell is set back
                    // to "Blank", so no gem stays on the board.
                    if (gemType == "Move_Cat")
                    {
                        int _index = -1;
                        if (GamePlay.Instance.ResourcesToCollect(gemType, out _index))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, _index, 0.0f, false, false));
                        }
                        AudioManager.PlaySound("butterfly_glass");
                        GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(1,_row,_col,new int[] {112,111,110,112,111,110,111,110,112}));
                        GamePlay._matrix[_row, _col] = "Blank";
                    }
                    else if(gemType=="Move_Cat_Open")
                    {
                        // "Move_Cat_Open" keeps the gem in the cell and only adds the sound and
                        // particles.
                        AudioManager.PlaySound("butterfly_glass");
                        GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(1, _row, _col, new int[] { 112, 111, 110, 112, 111, 110, 111, 110, 112 }));
                    }
                    GamePlay.Instance._bombMovesMatrix[_row, _col] = -1;
                    // Removal comes last, after every board write has been made.
                    GamePlay.Instance._listOfSpecialCreate.RemoveAt(remove);
                }
            }
        }
        /// <summary>
        /// Two separate loops draw all the backing sprites before any piece, so no backing sprite
        /// covers a neighbouring piece.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            for(int i=0;i< _tweens_object.Length; i++)
            {
                float _scale = GamePlay.Instance._image_mapping_data[_tweens_object[i]._imageName].scale;
                // The backing sprite is centred on the piece and scaled to 1.425 times that
                // piece's mapped scale.
                spriteBatch.Draw(GamePlay.Instance._assets[21], _tweens_object[i].getPosition(),null,Color.White*transparency, 0.0f, new Vector2(GamePlay.Instance._assets[21].Width / 2, GamePlay.Instance._assets[21].Height / 2), _scale*1.425f, SpriteEffects.None, 0);

            }
            for (int i = 0; i < _tweens_object.Length; i++)
            {
                string texture_name = GamePlay.Instance._image_mapping_data[_tweens_object[i]._imageName].image_name;
                int texture_index = GamePlay.Instance._image_mapping_data[_tweens_object[i]._imageName].texture_index;
                float _scale = GamePlay.Instance._image_mapping_data[_tweens_object[i]._imageName].scale;
                spriteBatch.Draw(GamePlay.Instance._assets[texture_index],_tweens_object[i].getPosition(),GamePlay._sprites[texture_name]._source,Color.White,GamePlay._sprites[texture_name].angle,GamePlay._sprites[texture_name].center,_scale,SpriteEffects.None,0);
            }
        }
        /// <summary>
        /// Takes a former block name and queues the matching goal collect from the target cell.
        /// </summary>
        void CheckForCollect(string index,float delay)
        {
            int _index = -1;
            // Horizontal and vertical blasts count toward one shared "H_V_Blast" goal.
            if (index == "Move_Horizontal_Blast" || index == "Move_Vertical_Blast")
            {
                if(GamePlay.Instance.ResourcesToCollect("H_V_Blast",out _index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, _index,delay,false,false));
                }
            }
            else if(index== "Move_Bomb_Blast")
            {
                if (GamePlay.Instance.ResourcesToCollect("Move_Bomb_Blast", out _index))
                {
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, _index,delay, false, false));
                }
            }
            else if(index.Contains("Color"))
            {
                if (GamePlay.Instance.ResourcesToCollect("Collect_Color_Blast", out _index))
                {
                    // The colour is the name's final character read as a digit, for example
                    // "Move_Color_Blast_3" gives 3, which then rebuilds the image key; a non-digit
                    // last character makes `Convert.ToInt32` throw.
                    int colour = Convert.ToInt32(index[index.Length - 1].ToString());
                    GamePlay.Instance._listOfCollect.Add(new Collect(final, _index,13,
                        GamePlay.Instance._image_mapping_data["Move_Color_Blast_" + colour].image_name, 0.5f,delay));
                }

            }
        }

    }
}
