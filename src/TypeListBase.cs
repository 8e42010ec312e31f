/*
 * Abstract base requiring each derived type list to implement initStrings.
 */
namespace Planetbase
{
    public abstract class TypeListBase
    {
        public abstract void initStrings();
    }
}
