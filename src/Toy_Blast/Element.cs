/*
 * Base for the board element handlers, with static fields shared by every subclass and a lookup
 * that finds a target's slot in GamePlay's target list.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Shared;

namespace Toy_Blast
{
    abstract class Element:StaticThing
    {
        #region ATTRIBUTE

        public string index;
        public static int position;
        public static string currentColor;
        public static string matrix_index;

        #endregion
        #region ABSTRACT

        public abstract void CheckAdjacent(int rowIndex, int colIndex, string matrixValue);
        public abstract bool DeleteBlockFromList(int _row, int _col, bool notCheckPower = false);

        #endregion
        #region COMMON FUNCTIONALITY

        /// <summary>
        /// Linear search returning the first match: with targets Cage, Jar and Jar asked for, _pos
        /// is 1; with no match _pos is -1 and the result false.
        /// </summary>
        public bool ResourcesToCollect(string targetIndex, out int _pos)
        {
            _pos = -1;
            for (int i = 0; i < GamePlay.Instance._list_of_target.Count; i++)
            {
                if (targetIndex == GamePlay.Instance._list_of_target[i].Index)
                {
                    _pos = i;
                    return true;
                }
            }
            return false;
        }


        #endregion
    }
}
