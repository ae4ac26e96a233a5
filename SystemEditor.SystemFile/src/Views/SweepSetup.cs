namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// The sweep section's page: its fields are device setups, edited as on the other setup pages.
    /// </summary>
    public class SweepSetup : GenericSetup
    {
    }
}
