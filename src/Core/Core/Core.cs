/*
 * Declares an internal class whose parameterless constructor does nothing and which holds no
 * state.
 */
namespace ALMEVIO.Core
{
    internal class Core
    {
        public Core()
        { }
    }
}
