using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Toy_Blast.Code_Files;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
    /// <summary>
    /// A rotor with 4 to 6 leaves, one per colour: a match of a colour next to it fills that
    /// colour's leaf. With every leaf filled it spins away and is collected.
    /// </summary>
    class Rotor : StaticThing
    {
        int row, col;
        bool[] filled;
        TweenTexture2D _image;
        OnComplete _complete = new OnComplete();
        bool is_spinning;

        public Rotor(int _row, int _col, int leaves)
        {
            row = _row;
            col = _col;
            filled = new bool[Math.Max(1, leaves)];
            _image = new TweenTexture2D(GamePlay.Instance._assets[13], new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2),
                new Vector2(1, 1), 0, Color.White, GamePlay.Instance._image_mapping_data["Fixed_Rotor"].image_name);
        }

        /// <summary>
        /// A match of the colour next to the rotor's cell fills that colour's leaf.
        /// </summary>
        public void CheckForAdjacentColor(int _row, int _col, string colour, string matrixValue)
        {
            if (_row != row || _col != col || is_spinning || string.IsNullOrEmpty(colour))
                return;
            int leaf = Convert.ToInt32(colour) - 1;
            if (leaf < 0 || leaf >= filled.Length || filled[leaf])
                return;
            filled[leaf] = true;
            AudioManager.PlaySound("ring");
            if (Array.TrueForAll(filled, f => f))
            {
                is_spinning = true;
                Tween.to(_image, 4, 0.6f).target(MathHelper.TwoPi).ease(TweenEquations.easeInBack).start(GamePlay.Instance.screenManager.tweenManager).setCallback(_complete);
            }
        }

        /// <summary>
        /// True once the rotor has spun away: it counts toward its goal and leaves its cell empty.
        /// </summary>
        public bool Update(TweenManager manager)
        {
            if (!_complete.is_finished)
                return false;
            manager.killTarget(_image);
            int index;
            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                if (GamePlay.Instance._list_of_target[i].Matrix_value == 69)
                {
                    index = i;
                    GamePlay.Instance._listOfCollect.Add(new Collect(row, col, index, 0, false, false));
                    break;
                }
            }
            GamePlay._matrix[row, col] = "Blank";
            return true;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            _image.Draw(spriteBatch, GamePlay.Instance.scale_for_orientation);
            for (int i = 0; i < filled.Length; i++)
            {
                if (!filled[i])
                    continue;
                float angle = _image.getRotation() + MathHelper.TwoPi * i / filled.Length;
                Vector2 leaf = _image.getPosition() + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * 12;
                spriteBatch.Draw(GamePlay.Instance.screenManager.blank, leaf, null, GamePlay.Instance._timer_bomb_moves_color_actual[i], angle, new Vector2(0.5f, 0.5f), 8, SpriteEffects.None, 0);
            }
        }
    }
}
