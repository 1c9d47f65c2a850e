/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Toy_Blast.Code_Files
{
    class TwoByTwoBlock
    {
        public TwoByTwoBlock()
        {

        }

    }
}
