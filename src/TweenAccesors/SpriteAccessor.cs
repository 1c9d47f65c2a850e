/*
 * Holds a sprite's position, scale, rotation, transparency and tint, and lets the tween engine
 * read and write those values as float arrays. The tween engine calls getValues to capture
 * starting values and setValues on each step, choosing a property group with one of the tween-type
 * codes. The accessor casts the target to TweenTexture2D, which inherits these fields from Sprite.
 * Size, frame centre and base angle are not stored on the sprite but looked up in the game's frame
 * table under the sprite's image name, so those queries need that name set first.
 */
using Microsoft.Xna.Framework;
using TweenEngine;

namespace TweenAccesors
{
    public class Sprite : Shared.StaticThing
    {
        private Vector2 position;
        public Microsoft.Xna.Framework.Graphics.Texture2D _image;
        private Vector2 _scale;
        private float rotation;
        private float transparency;
        private Color _color;
        public string _imageName;

        public float getX()
        {
            return position.X;
        }

        public float getY()
        {
            return position.Y;
        }

        /// <summary>
        /// Width of the atlas frame, not of the whole texture, read from the frame table entry
        /// named by _imageName.
        /// </summary>
        public float getWidth()
        {
            return Toy_Blast.GamePlay._sprites[_imageName]._source.Width;
        }

        public void SetImage(Microsoft.Xna.Framework.Graphics.Texture2D image)
        {
            _image = image;
        }

        public void SetImagename(string image)
        {
            _imageName = image;
        }

        public Vector2 getCenter()
        {
            return Toy_Blast.GamePlay._sprites[_imageName].center;
        }

        /// <summary>
        /// Centre of the full texture using integer division, so a 65×33 image gives (32, 16); used
        /// when drawing without an atlas frame.
        /// </summary>
        public Vector2 getImageCenter()
        {
            return new Vector2(this._image.Width / 2, this._image.Height / 2);
        }

        public float getAngle()
        {
            return Toy_Blast.GamePlay._sprites[_imageName].angle;
        }

        public Microsoft.Xna.Framework.Rectangle getSource()
        {
            return Toy_Blast.GamePlay._sprites[_imageName]._source;
        }

        public float getTransparency()
        {
            return transparency;
        }

        public float getHeight()
        {
            return Toy_Blast.GamePlay._sprites[_imageName]._source.Height;
        }

        public float getScaleX()
        {
            return _scale.X;
        }

        public float getScaleY()
        {
            return _scale.Y;
        }

        public Vector2 getScale()
        {
            return _scale;
        }

        public float getRotation()
        {
            return rotation;
        }

        /// <summary>
        /// Returns the tint scaled by transparency, so all four channels fade together; for example
        /// (200,100,50,255) at 0.5 gives about (100,50,25,127).
        /// </summary>
        public Color getColor()
        {
            return _color * transparency;
        }

        /// <summary>
        /// Returns the stored tint, not scaled by transparency.
        /// </summary>
        public Color getTint()
        {
            return _color;
        }

        public void setPosition(float x, float y)
        {
            position.X = x;
            position.Y = y;
        }

        public void setPosition(Vector2 _position)
        {
            position.X = _position.X;
            position.Y = _position.Y;
        }

        public void setTransparency(float _transparency)
        {
            transparency = _transparency;
        }

        public void setScale(float x, float y)
        {
            _scale.X = x;
            _scale.Y = y;
        }

        public void setRotation(float angle)
        {
            rotation = angle;
        }

        public void setColor(Color c)
        {
            _color.R = c.R;
            _color.G = c.G;
            _color.B = c.B;
            _color.A = c.A;
        }

        public Vector2 getPosition()
        {
            return position;
        }
    }

    internal class SpriteAccessor : IBaseTweenAcessor
	{
		/// <summary>
		/// Tween-type codes passed to the engine; each selects which values getValues and setValues
		/// exchange.
		/// </summary>
		public const int POS_XY = 1;
        public const int CPOS_XY = 2;
        public const int SCALE_XY = 3;
        public const int ROTATION = 4;
        public const int TRANSPARENCY = 5;
        public const int TINT = 6;

        /// <summary>
        /// Fills returnValues with the current values of the chosen group and returns how many were
        /// written (1 to 3), or -1 for an unknown code.
        /// </summary>
        public int getValues(TweenEngine.IBaseAcessor _target, int tweenType, float[] returnValues)
        {
            TweenTexture2D sprite = _target as TweenTexture2D;

            switch (tweenType)
            {
                case POS_XY:
                    returnValues[0] = sprite.getX();
                    returnValues[1] = sprite.getY();
                    return 2;
                case CPOS_XY:
                    // Centre position is x plus half the frame width, so x=100 with a 64-wide
                    // frame gives 132.
                    returnValues[0] = sprite.getX() + sprite.getWidth() / 2;
                    returnValues[1] = sprite.getY() + sprite.getHeight() / 2;
                    return 2;
                case SCALE_XY:
                    returnValues[0] = sprite.getScaleX();
                    returnValues[1] = sprite.getScaleY();
                    return 2;
                case ROTATION:
                    returnValues[0] = sprite.getRotation();
                    return 1;
                case TRANSPARENCY:
                    returnValues[0] = sprite.getTransparency();
                    return 1;
                case TINT:
                    // Tint channels are exchanged as 0–255 values; alpha is not tweened.
                    returnValues[0] = sprite.getTint().R;
                    returnValues[1] = sprite.getTint().G;
                    returnValues[2] = sprite.getTint().B;
                    return 3;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Applies interpolated values from the engine; unknown codes are ignored, and each group
        /// writes only its own fields.
        /// </summary>
        public void setValues(IBaseAcessor _target, int tweenType, float[] newValues)
        {
            TweenTexture2D sprite = _target as TweenTexture2D;

            switch (tweenType)
            {
                case POS_XY:
                    sprite.setPosition(newValues[0], newValues[1]);
                    break;
                case CPOS_XY:
                    // Inverse of the CPOS_XY read: a centre of 132 with a 64-wide frame puts x
                    // back at 100.
                    sprite.setPosition(newValues[0] - sprite.getWidth() / 2, newValues[1] - sprite.getHeight() / 2);
                    break;
                case SCALE_XY:
                    sprite.setScale(newValues[0], newValues[1]);
                    break;
                case ROTATION:
                    sprite.setRotation(newValues[0]);
                    break;
                case TRANSPARENCY:
                    sprite.setTransparency(newValues[0]);
                    break;
                case TINT:
                    // Starts from the stored tint so the alpha channel carries over unchanged
                    // while R, G and B take the truncated new values.
                    Microsoft.Xna.Framework.Color newColor = sprite.getTint();
                    newColor.R = (byte)(newValues[0]);
                    newColor.G = (byte)(newValues[1]);
                    newColor.B = (byte)(newValues[2]);
                    newColor.A = sprite.getTint().A;
                    sprite.setColor(newColor);
                    break;
            }
        }
    }
}
