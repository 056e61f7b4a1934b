/*
 * P/Invoke declarations for the native TEMPerHID library. They open a USB device by vendor and
 * product id, ask the returned handle for its output and input report lengths, and write or read
 * one report through it, passing byte counts back by ref.
 */
using System;
using System.Runtime.InteropServices;

namespace HUM232U.ClassModle
{
    /// <summary>
    /// 传感器 HID 接口库
    /// </summary>
    public class EvleNo
    {
        private const string dll = "TEMPerHID";

        [DllImport(dll)]
        public static extern IntPtr OpenUSBDevice(int vid, int pid);

        [DllImport(dll)]
        public static extern ushort GetOutputLength(IntPtr handle);

        [DllImport(dll)]
        public static extern ushort GetInputLength(IntPtr handle);

        [DllImport(dll)]
        public static extern bool WriteUSB(IntPtr handle, byte[] buffer, ushort length, ref ulong written);

        [DllImport(dll)]
        public static extern bool ReadUSB(IntPtr handle, byte[] buffer, ushort length, ref ulong received);
    }
}
