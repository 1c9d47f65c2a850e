using Microsoft.Xna.Framework;
using Shared;
using TweenAccesors;
using TweenEngine;

namespace Toy_Blast
{
    /// <summary>
    /// A cube that the no-match shuffle moves to a new cell; GamePlay sees it has arrived when its
    /// image reaches the cell's centre.
    /// </summary>
    class NoMoreMatchSwap
    {
        public TweenTexture2D _image;
        public int row;
        public int col;
        public int bomb_count;

        public NoMoreMatchSwap(string matrix_value, int _bomb_count, Vector2 from, int _row, int _col)
        {
            row = _row;
            col = _col;
            bomb_count = _bomb_count;
            Vector2 final = new Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            _image = new TweenTexture2D(GamePlay.Instance._assets[13], from, Vector2.One, 0, Color.White, matrix_value);
            Tween.to(_image, SpriteAccessor.POS_XY, 0.8f).target(final.X, final.Y).ease(TweenEquations.easeInOutBack).start(GamePlay.Instance.screenManager.tweenManager);
        }
    }
}
