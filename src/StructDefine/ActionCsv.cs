/*
 * Row type that extends CsvBase with an integer array of sub-actions.
 */
namespace StructDefine
{
    public class ActionCsv : CsvBase
    {
        public int[] SubAction { get; set; }
    }
}
