/*
 * Holds the node-pair graphs that TCPTestServer sends in turn, one per Space press, written as
 * parenthesised from,to pairs on separate lines. Both sets hold the same 27 pairs, in the same
 * order as NodeSystem's default graph.
 */
namespace Assets.Scripts.Interface
{
    public class NodePairDataSet
    {
        public static string[] Sets =
           {
            @"(1,2)\n
            (2,3)\n
            (3,4)\n
            (4,5)\n
            (5,6)\n
            (7,6)\n
            (6,13)\n
            (7,8)\n
            (8,9)\n
            (9,10)\n
            (10,11)\n
            (11,12)\n
            (13,14)\n
            (14,15)\n
            (15,16)\n
            (16,17)\n
            (17,18)\n
            (24,1)\n
            (25,2)\n
            (26,3)\n
            (27,4)\n
            (28,5)\n
            (19,1)\n
            (20,2)\n
            (21,3)\n
            (22,4)\n
            (23,5)\n",
            @"(1,2)\n
            (2,3)\n
            (3,4)\n
            (4,5)\n
            (5,6)\n
            (7,6)\n
            (6,13)\n
            (7,8)\n
            (8,9)\n
            (9,10)\n
            (10,11)\n
            (11,12)\n
            (13,14)\n
            (14,15)\n
            (15,16)\n
            (16,17)\n
            (17,18)\n
            (24,1)\n
            (25,2)\n
            (26,3)\n
            (27,4)\n
            (28,5)\n
            (19,1)\n
            (20,2)\n
            (21,3)\n
            (22,4)\n
            (23,5)\n"
           };
    }
}
