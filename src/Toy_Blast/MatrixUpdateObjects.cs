namespace Toy_Blast
{
    /// <summary>
    /// Work that a fixed item has to do at the end of the move (Canon, Egg_Carton, LaunchPad,
    /// Washer); the item removes it when its work is over.
    /// </summary>
    class MatrixUpdateObjects
    {
        public int row;
        public int col;
        public Work work;
        public int object_in_list;

        public MatrixUpdateObjects(int _row, int _col, Work _work, int _object_in_list)
        {
            row = _row;
            col = _col;
            work = _work;
            object_in_list = _object_in_list;
        }
    }
}
