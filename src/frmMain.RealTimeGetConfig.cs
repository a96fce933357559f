/*
 * Adds to the partial main form a private method that accepts a ProjectSerialize configuration.
 */
namespace LaserProtect
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        private void serialPortRealTimeGetConfig(ProjectSerialize psConfig)
        {
        }
    }
}
