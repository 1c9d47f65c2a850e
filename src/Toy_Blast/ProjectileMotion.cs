/*
 * Moves a sprite along a ballistic path, one fixed step per Update call rather than per elapsed
 * time. The constructor turns angle, speed and direction into a velocity. Each Update adds
 * velocity to position, adds 0.5 to the downward velocity and adds spin to the rotation. It
 * removes the object from GamePlay's listOfProjectileStone once it is 100 pixels below the screen.
 * Draw adds the rotation to the sprite's own angle and draws it at half scale.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast
{
    /// <summary>
    /// A knocked bowling pin: thrown sideways and up at the given angle and speed, it spins and
    /// falls off the screen under gravity.
    /// </summary>
    class ProjectileMotion : StaticThing
    {
        string image_name;
        Vector2 position, velocity;
        float rotation, spin;

        public ProjectileMotion(string _image_name, float x, float y, int direction, int angle, int speed, int start_rotation)
        {
            image_name = _image_name;
            position = new Vector2(x, y);
            float radians = MathHelper.ToRadians(angle);
            // Y is negated because screen Y grows downward: angle 90 and speed 10 give a velocity
            // of about (0, -10), straight up.
            velocity = new Vector2(direction * speed * (float)Math.Cos(radians), -speed * (float)Math.Sin(radians));
            rotation = MathHelper.ToRadians(start_rotation);
            spin = 0.1f * direction;
        }

        public void Update()
        {
            position += velocity;
            velocity.Y += 0.5f;
            rotation += spin;
            if (position.Y > GamePlay.Instance.Device_Height + 100)
                GamePlay.Instance.listOfProjectileStone.Remove(this);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(GamePlay.Instance._assets[(int)_Image_Index.other_images], position, GamePlay._sprites[image_name]._source, Color.White,
                GamePlay._sprites[image_name].angle + rotation, GamePlay._sprites[image_name].center, 0.5f, SpriteEffects.None, 0);
        }
    }
}
