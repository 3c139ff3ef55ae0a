/*
 * Declares an interface whose implementers provide one parameterless Draw method.
 */
namespace Battlehub.RTHandles
{
    public interface IGL
    {
        void Draw();
    }
}
