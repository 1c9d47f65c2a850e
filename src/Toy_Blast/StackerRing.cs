/*
 * Models a ring-stacker obstacle covering a 2×2 block of cells, drawn as a wooden stand with a
 * stack of coloured rings. `CheckForAdjacent` is called with a touched cell and launches the top
 * ring upward; `Update` then collects each ring that has landed and removes it. Once the last ring
 * is gone, `Update` frees the four cells and sets `can_remove`. `UpdateConfiguration` re-lays the
 * rings after the board geometry changes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using System.Collections.Generic;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
    /// <summary>
    /// `Row` and `Col` are the top-left of the 2×2 footprint.
    /// </summary>
    class StackerRing : StaticThing
    {
        Vector2 position; //center of 4 tiles
        /// <summary>
        /// Counter compared with a colour string in `CheckForAdjacent`; it starts at 1 and rises
        /// once per matching touch.
        /// </summary>
        int current_top_element;
        public bool can_remove;
        public bool _is_adjacent_touch;

        int Row, Col;
        /// <summary>
        /// Each `Point` holds a row in `X` and a column in `Y`, matching the `[row, col]` indexing
        /// of `_matrix`.
        /// </summary>
        Point[] _listOfPoint = new Point[4];
        List<int> _rings = new List<int>();
        List<Ring> _listOfRings = new List<Ring>();
        public StackerRing(int _row,int _col,int number_of_rings)
        {
            Row = _row; Col = _col;
            _listOfPoint[0] = new Point(_row,_col); _listOfPoint[1] = new Point(_row, _col + 1);
            _listOfPoint[2] = new Point(_row + 1, _col); _listOfPoint[3] = new Point(_row + 1, _col + 1);
            // The corner shared by all four cells, for example row 2, col 3 gives `leftGap` +
            // 4·`imageWidth` and `upperGap` + 3·`imageHeight`.
            position = new Vector2(GamePlay.leftGap + (_col + 1) * GamePlay.imageWidth,
                                   GamePlay.upperGap + (_row + 1) * GamePlay.imageHeight);
            current_top_element = 1;
            float _ring_scale = 0.6f;
            float _ring_y = position.Y + GamePlay.imageHeight / 2 - 5.0f;
            // The list is built from bottom to top. With 3 rings it holds colours 2, 1, 0 at
            // scales 0.6, 0.55 and 0.5, each 10 px higher, so the last entry is the top ring.
            for (int i=number_of_rings-1;i>=0;i--)
            {
                _listOfRings.Add(new Ring(i, _ring_scale, new Vector2(position.X,_ring_y)));
                _ring_scale -= 0.05f;
                _ring_y -= 10;
            }
            _is_adjacent_touch = false;
        }
        /// <summary>
        /// Draw order is box, ring backs, stand, then ring fronts, so each ring appears to wrap
        /// around the stand.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            string back_texture_name = "";
            string front_texture_name = "";
            spriteBatch.Draw(GamePlay.Instance._assets[13], position, GamePlay._sprites["Wooden_Box"]._source, 
                Color.White, GamePlay._sprites["Wooden_Box"].angle, GamePlay._sprites["Wooden_Box"].center, 
                0.5f* GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0);
            foreach(Ring ring in _listOfRings)
            {
                back_texture_name = GamePlay.Instance._blocks_color[ring.ring_color] + "_Back";
                spriteBatch.Draw(GamePlay.Instance._assets[13], ring._tween.Location, GamePlay._sprites[back_texture_name]._source,
                Color.White, GamePlay._sprites[back_texture_name].angle, GamePlay._sprites[back_texture_name].center, ring.ring_scale
                * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0);

            }
           
            spriteBatch.Draw(GamePlay.Instance._assets[13], position, GamePlay._sprites["Wooden_Stand"]._source,
                Color.White, GamePlay._sprites["Wooden_Stand"].angle, GamePlay._sprites["Wooden_Stand"].center,
                0.5f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0);


            foreach (Ring ring in _listOfRings)
            {
                front_texture_name = GamePlay.Instance._blocks_color[ring.ring_color] + "_Front";
            spriteBatch.Draw(GamePlay.Instance._assets[13], ring._tween.Location, GamePlay._sprites[front_texture_name]._source,
                Color.White, GamePlay._sprites[front_texture_name].angle, GamePlay._sprites[front_texture_name].center,ring.ring_scale * GamePlay.Instance.scale_for_orientation,
                SpriteEffects.None, 0);
            }

        }
        public void Update()
        {
            // Stepping `i` back after `RemoveAt` keeps the next ring from being skipped.
            for (int i=0;i<_listOfRings.Count;i++)
            {
                if(_listOfRings[i].can_fly_ring)
                {
                    // Exact position equality is the arrival test, after which the tween is killed
                    // and a "Tube" goal collect is queued.
                    if(_listOfRings[i]._tween.Location==_listOfRings[i]._flying_ring_target)
                    {
                        GamePlay.Instance.screenManager.tweenManager.killTarget(_listOfRings[i]._tween);
                        int _index = -1;
                        if(GamePlay.Instance.ResourcesToCollect("Tube",out _index))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(_listOfRings[i]._flying_ring_target,
                                _index, 13, "Ring_" + GamePlay.Instance._blocks_color[_listOfRings[i].ring_color], _listOfRings[i].ring_scale, 0));
                        }
                        _listOfRings.RemoveAt(i);
                        i--;
                    }
                }
            }

            // After the last ring is removed, the four footprint cells are blanked and
            // `can_remove` signals the owner.
            if(_listOfRings.Count==0)
            {
                GamePlay.Instance._supernova_particle_effects.Add(new Toy_Blast.Code_Files.SuperNova_Particle_Effect(0,position, new int[] { 146, 145, 146, 143, 142, 144, 145, 146 }));
                for (int i = 0; i < _listOfPoint.Length; i++)
                {
                    GamePlay._matrix[_listOfPoint[i].X, _listOfPoint[i].Y] = "Blank";
                }
                can_remove = true;
            }
        }
        /// <summary>
        /// Recomputes the centre from the current gaps and sizes, then restacks the remaining rings
        /// from the base upward, 10 px apart.
        /// </summary>
        public void UpdateConfiguration()
        {
            position = new Vector2(GamePlay.leftGap + (Col + 1) * GamePlay.imageWidth,
                                   GamePlay.upperGap + (Row + 1) * GamePlay.imageHeight);
            float _ring_y = position.Y + GamePlay.imageHeight / 2 - 5.0f;
            for (int i = 0; i < _listOfRings.Count; i++)
            {
                _listOfRings[i]._tween.Location = new Vector2(position.X, _ring_y);
                _ring_y -= 10;
            }
        }
        /// <summary>
        /// Only acts when the touched cell lies in the footprint. With an empty colour it always
        /// launches a ring; otherwise only when the colour equals the counter, for example "1" at
        /// the start. The result is always false, so callers read `_is_adjacent_touch` instead.
        /// </summary>
        public bool CheckForAdjacent(int _row,int _col, string _color = "")
        {
            for(int i=0;i<_listOfPoint.Length;i++)
            {
                if (_row==_listOfPoint[i].X && _col==_listOfPoint[i].Y)
                {
                    if (_color == "")
                    {
                        // Scanning from the end finds the highest ring that is not already flying,
                        // so repeated touches peel rings off top-down.
                        for(int j=_listOfRings.Count-1;j>=0;j--)
                        {
                            if(!_listOfRings[j].can_fly_ring)
                            {
                                _listOfRings[j].can_fly_ring = true;
                                _listOfRings[j]._flying_ring_target = new Vector2(position.X, position.Y - 50);
                                _listOfRings[j].Fly();
                                break;
                            }
                        }
                        _is_adjacent_touch = true;
                        // The counter rises even when every ring is already in flight.
                        current_top_element++;
                    }
                    else
                    {
                        if(_color== current_top_element.ToString())
                        {
                            for (int j = _listOfRings.Count - 1; j >= 0; j--)
                            {
                                if (!_listOfRings[j].can_fly_ring)
                                {
                                    _listOfRings[j].can_fly_ring = true;
                                    _listOfRings[j]._flying_ring_target = new Vector2(position.X, position.Y - 50);
                                    _listOfRings[j].Fly();
                                    break;
                                }
                            }
                            _is_adjacent_touch = true;
                            current_top_element++;
                        }
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// One ring in a stack, with its tween, colour index, draw scale and flight state.
    /// </summary>
    class Ring
    {
        public TweenObject _tween;
        public bool can_fly_ring;
        public Vector2 _flying_ring_target;
        public int ring_color;
        public float ring_scale;
        public Ring(int _color,float _ring_scale,Vector2 _ring_position)
        {
            ring_color = _color; ring_scale = _ring_scale;
            _tween = new TweenObject();
            // Elastic ease-out makes the ring overshoot and settle at its target.
            _tween.Equation = TweenEquations.easeOutElastic;
            _tween.Location = _ring_position;
        }
        public void Fly()
        {
            // Tweens the XY position to `_flying_ring_target` over 1.0 on the shared tween
            // manager, where `StackerRing.Update` detects the arrival.
            Tween.to(_tween, Vector2Accessor.XY, 1.0f).ease(_tween.Equation).target(_flying_ring_target.X, _flying_ring_target.Y).start(GamePlay.Instance.screenManager.tweenManager);
        }
    }
}
