/*
 * Integer 2D vector whose conversions from Vector2 truncate toward zero, so (1.9, -1.9) becomes
 * {1, -1}.
 */
using UnityEngine;
namespace IxdaRen.DynamicWaterSystem {
    public struct Vector2Int {
        public int x;
        public int y;

        public Vector2Int(int x, int y) {
            this.x = x;
            this.y = y;
        }

        public Vector2Int(Vector2 value) {
            x = (int)value.x;
            y = (int)value.y;
        }

        /// <summary>
        /// Implicit, so a Vector2 can be passed wherever this type is expected.
        /// </summary>
        public static implicit operator Vector2Int(Vector2 value) {
            return new Vector2Int((int) value.x, (int) value.y);
        }

        public override string ToString() {
            return "{" + x + ", " + y + "}";
        }
    }
}
