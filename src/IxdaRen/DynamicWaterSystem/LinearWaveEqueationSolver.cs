/*
 * Advances a height field on a rectangular grid by one step of a discrete wave equation. It reads
 * field, adds to the per-cell velocity kept in fieldSpeed, and writes the result to fieldNew.
 * Cells marked in fieldObstruction are skipped when that array is given. The largest absolute new
 * value is returned through maxValue.
 */
using UnityEngine;
namespace IxdaRen.DynamicWaterSystem {
    public static class LinearWaveEqueationSolver {
        public const float MaxDt = 1.412f;

        public static void Solve(ref float[] field, ref float[] fieldNew, ref float[] fieldSpeed, bool[] fieldObstruction, Vector2Int gridSize, float timeDelta, float damping, out float maxValue) {
            maxValue = float.NegativeInfinity;
            bool isObstructionsCheckDisabled = fieldObstruction == null;
            for (int j = 0; j < gridSize.y; j++) {
                int index = j * gridSize.x;
                for (int i = 0; i < gridSize.x; i++) {
                    // Only interior cells are updated, so border cells in fieldNew keep whatever
                    // they held before the call.
                    if (i > 0 && j > 0 && i < gridSize.x - 1 && j < gridSize.y - 1) {
                        if (isObstructionsCheckDisabled || !fieldObstruction[index]) {
                            // The kernel is the mean of the four neighbours minus the cell itself:
                            // neighbours 1, 1, 1, 1 around a centre of 0 give 1.
                            float kernel = (field[index - 1] + field[index + 1] + field[index + gridSize.x] + field[index - gridSize.x]) * 0.25f - field[index];
                            fieldSpeed[index] += kernel * timeDelta;
                            fieldNew[index] = (field[index] + fieldSpeed[index]) * damping;

                            float currentValue = fieldNew[index] > 0 ? fieldNew[index] : -fieldNew[index];
                            // maxValue stays NegativeInfinity if no interior cell was updated, for
                            // example on a grid narrower than 3 or with every cell obstructed.
                            if (currentValue > maxValue)
                                maxValue = currentValue;
                        }
                    }
                    // The index advances for border and obstructed cells too, so it always equals
                    // j * gridSize.x + i.
                    index++;
                }
            }
        }
    }
}
