/*
 * Pairs a tweenable Location with the easing curve to apply, defaulting to ease-in-out-back so
 * motion overshoots at both ends.
 */
using TweenEngine;

namespace TweenAccesors
{
    public class TweenObject : Vector, IBaseAcessor
    {
        private TweenEquation equation;

        public TweenEquation Equation
        {
            get { return equation; }
            set { equation = value; }
        }

        public TweenObject()
            : base()
        {
            equation = TweenEquations.easeInOutBack;
        }
    }
}
