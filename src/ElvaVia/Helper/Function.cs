/*
 * Declares an internal class that has no members.
 */
namespace ElvaVia
{

    internal class Function
    {



    }
}
