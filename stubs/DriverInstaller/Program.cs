// Stand-in for the maker's CP210x USB-serial driver installer, an outside program that the wizard
// starts from CP2102_Driver_89E7. It leaves behind what the real installer does for the wizard's
// driver check: the silabser service key under HKLM. Under Mono the registry is kept in files.
using Microsoft.Win32;

namespace DriverInstaller
{
    static class Program
    {
        static int Main()
        {
            Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Services\silabser").Dispose();
            return 0;
        }
    }
}
