namespace FeatureGenerics
{
    /// <summary>
    /// The user's privileges, handed in by the host.
    /// </summary>
    public class PrivilegesData
    {
    }
}
