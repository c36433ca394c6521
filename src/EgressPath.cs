/*
 * One directed move of the egress graph, as TCPClient reads it from a "(from,to)" line.
 */
public class EgressPath
{
    public int FromNode { get; set; }
    public int ToNode { get; set; }

    public override string ToString()
    {
        return "(" + FromNode + "," + ToNode + ")";
    }
}
