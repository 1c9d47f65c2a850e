/*
 * Builds tweenable sprites and draws them with SpriteBatch using their tweened position, scale,
 * rotation and faded tint. Construction sets every field and resets transparency to 1, so new
 * sprites start opaque.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using TweenEngine;

namespace TweenAccesors
{
    public class TweenTexture2D : Sprite, IBaseAcessor
    {
        public float _final_scale;
        public TweenTexture2D(Texture2D _image, Vector2 _pos, Vector2 _scale, float rotation, Color _color, string _imageName) : base()
        {
            setColor(_color);
            setPosition(_pos.X, _pos.Y);
            setScale(_scale.X, _scale.Y);
            setRotation(rotation);
            SetImage(_image);
            setTransparency(1);
            SetImagename(_imageName);
        }

        public TweenTexture2D(Texture2D _image, Vector2 _pos, Vector2 _scale, float rotation, Color _color) : base()
        {
            setColor(_color);
            setPosition(_pos.X, _pos.Y);
            setScale(_scale.X, _scale.Y);
            setRotation(rotation);
            SetImage(_image);
            setTransparency(1);
            SetImagename("");
        }



        /// <summary>
        /// Adds the frame's base angle to the tweened rotation, and uses the frame centre as the
        /// origin so scaling and rotation pivot there.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this._image, this.getPosition(), this.getSource(), this.getColor(), this.getAngle() + this.getRotation(), this.getCenter(), this.getScale(), SpriteEffects.None, 0.0f);
        }

		/// <summary>
		/// Draws the whole texture around its own centre and ignores any frame angle.
		/// </summary>
		public void DrawWithoutSource(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(this._image, this.getPosition(), null, this.getColor(), this.getRotation(), this.getImageCenter(), this.getScale(), SpriteEffects.None, 0.0f);
		}

		/// <summary>
		/// Same as Draw but multiplies both scale axes by scale_offset, so scale (2,2) with offset
		/// 0.5 draws at (1,1).
		/// </summary>
		public void Draw(SpriteBatch spriteBatch, float scale_offset)
        {
            spriteBatch.Draw(this._image, this.getPosition(), this.getSource(), this.getColor(), this.getAngle() + this.getRotation(), this.getCenter(), this.getScale() * scale_offset, SpriteEffects.None, 0.0f);
        }

    }
}
