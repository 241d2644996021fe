namespace DeviceLayerInterface
{
    /// <summary>
    /// The properties of a device, handed in by the host.
    /// </summary>
    public interface IDeviceProperties
    {
    }
}
