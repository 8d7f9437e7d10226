/*
 * Collects Point2D values in insertion order in an untyped list, with no sorting, checking or
 * deduplication on insert.
 */
using System.Collections;

namespace Core.Structure {
    public class PointCloud2D {
        public ArrayList points;

        public PointCloud2D() {
            this.points = new ArrayList();
        }

        public void insertVertex(Point2D v) {
            this.points.Add(v);
        }

        public void generateCloud() {

        }
    }
}
