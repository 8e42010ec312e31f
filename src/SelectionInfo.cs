/*
 * Pairs a selectable object with a distance; both are set at construction and only read
 * afterwards.
 */
namespace Planetbase
{
    public class SelectionInfo
    {
        public SelectionInfo(Selectable selectable, float distance)
        {
            mSelectable = selectable;
            mDistance = distance;
        }
        
        public Selectable getSelectable()
        {
            return mSelectable;
        }

        public float getDistance()
        {
            return mDistance;
        }

        private Selectable mSelectable;
        private float mDistance;
    }
}
