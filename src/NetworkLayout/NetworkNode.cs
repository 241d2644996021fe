namespace NetworkLayout
{
    /// <summary>
    /// A node of the network that the host reads from and writes to.
    /// </summary>
    public class NetworkNode
    {
    }
}
