/*
 * Lets the tween engine read and write a TweenObject's Location one axis at a time or both
 * together, selected by the X, Y and XY codes.
 */
using Microsoft.Xna.Framework;
using TweenEngine;

namespace TweenAccesors
{
    internal class Vector2Accessor : IBaseTweenAcessor
    {

        public const int X = 0;
        public const int Y = 1;
        public const int XY = 2;

        /// <summary>
        /// Returns how many floats were written; unknown codes write nothing and return 0.
        /// </summary>
        public int getValues(IBaseAcessor target, int tweenType, float[] returnValues)
        {
            TweenObject _tweenObject = target as TweenObject;

            switch (tweenType)
            {
                case X:
                    returnValues[0] = _tweenObject.Location.X;
                    return 1;
                case Y:
                    returnValues[0] = _tweenObject.Location.Y;
                    return 1;
                case XY:
                    returnValues[0] = _tweenObject.Location.X;
                    returnValues[1] = _tweenObject.Location.Y;
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Unknown codes leave Location unchanged.
        /// </summary>
        public void setValues(IBaseAcessor target, int tweenType, float[] newValues)
        {
            TweenObject _tweenObject = target as TweenObject;

            switch (tweenType)
            {
                case X:
                    // Location is a struct property, so a new Vector2 is built keeping the
                    // untouched axis instead of assigning one component.
                    _tweenObject.Location = new Vector2(newValues[0], _tweenObject.Location.Y);
                    break;
                case Y:
                    _tweenObject.Location = new Vector2(_tweenObject.Location.X, newValues[0]);
                    break;
                case XY:
                    _tweenObject.Location = new Vector2(newValues[0], newValues[1]);
                    break;
            }
        }
    }
}
