using System;

namespace WinNative
{
    public class VolumeTools
    {
        private const uint GENERIC_READ = 0x80000000;
        private const uint FILE_SHARE_READ = 0x00000001;
        private const uint FILE_SHARE_WRITE = 0x00000002;
        private const uint OPEN_EXISTING = 3;
        private const uint IOCTL_DISK_GET_DRIVE_LAYOUT_EX = 0x00070050;
        private const uint PARTITION_STYLE_MBR = 0;
        private const int LayoutBufferSize = 4096;

        /// <summary>
        /// 1 when physical drive N holds an MBR partition table, 0 for GPT or when the drive
        /// cannot be read.
        /// </summary>
        public unsafe int isBiosBoot(String driveIndex)
        {
            void* drive;
            fixed (char* name = "\\\\.\\PhysicalDrive" + driveIndex)
            {
                drive = Module1.CreateFileW(name, GENERIC_READ, FILE_SHARE_READ | FILE_SHARE_WRITE, null, OPEN_EXISTING, 0, null);
            }
            // INVALID_HANDLE_VALUE
            if (drive == (void*)-1)
            {
                return 0;
            }
            // DRIVE_LAYOUT_INFORMATION_EX starts with PartitionStyle.
            byte* layout = stackalloc byte[LayoutBufferSize];
            uint returned = 0;
            int read = Module1.DeviceIoControl(drive, IOCTL_DISK_GET_DRIVE_LAYOUT_EX, null, 0, layout, LayoutBufferSize, &returned, null);
            Module1.CloseHandle(drive);
            return read != 0 && *(uint*)layout == PARTITION_STYLE_MBR ? 1 : 0;
        }
    }
}
