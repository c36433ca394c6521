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
            @"(1,2)
(2,3)
(3,4)
(4,5)
(5,6)
(7,6)
(6,13)
(7,8)
(8,9)
(9,10)
(10,11)
(11,12)
(13,14)
(14,15)
(15,16)
(16,17)
(17,18)
(24,1)
(25,2)
(26,3)
(27,4)
(28,5)
(19,1)
(20,2)
(21,3)
(22,4)
(23,5)",
            @"(1,2)
(2,3)
(3,4)
(4,5)
(5,6)
(7,6)
(6,13)
(7,8)
(8,9)
(9,10)
(10,11)
(11,12)
(13,14)
(14,15)
(15,16)
(16,17)
(17,18)
(24,1)
(25,2)
(26,3)
(27,4)
(28,5)
(19,1)
(20,2)
(21,3)
(22,4)
(23,5)"
           };
    }
}
