/*
 * Binding() has an empty body, so calling it binds nothing.
 */
namespace MiroLor.Blitz.Main
{
    using Game;

    public static class Main
    {
        public static void Binding()
        {
        }
    }
}
