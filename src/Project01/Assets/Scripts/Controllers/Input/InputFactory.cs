/*
 * Creates one PcInput the first time it is asked, then returns that same object on every later
 * call.
 */
namespace Project01.Assets.Scripts.Controllers.Input
{
    internal static class InputFactory
    {
        private static IInput _input;

        internal static IInput GetInput()
        {
            if (_input == null)
            {
                _input = new PcInput();
            }

            return _input;
        }
    }
}
