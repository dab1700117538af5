/*
 * Gives license commands a fixed-size byte layout and converts them to and from raw bytes through
 * unmanaged memory. GetBytes marshals the struct into a new array, and GetCommand reads one back
 * from the front of a byte array. The two round-trip as long as Parameters fits its fixed slot,
 * and the equality operators compare all three fields.
 */
using System;
using System.Runtime.InteropServices;

namespace LanreZo.License
{
    /// <summary>
    /// Sequential layout with Pack = 1 puts Code and CommandType in the first two bytes and
    /// Parameters right after them. Under the default ANSI character set the ByValTStr slot takes
    /// 124 bytes, so Marshal.SizeOf reports 126.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LicenseCommand
    {
        //  this struc is to create license query/unlcok string
        public byte Code;
        //0 request
        //1 inqire
        //2 response
        //3 unlock -- terminate
        //4 unlock -- reset
        //5 online async begin
        //6 online async end
        //7 send back serial number
        //8 deactivation
        //9 unlock -- reset usercode
        //10 pairing


        //11 actavation
        //12 trail extenstion

        // 100 send token with startup data
        // 101 end 


        public byte CommandType;
        //0 - Online
        //1 - OffLine
        //2 - serial number next

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 124)]
        public string Parameters;

        /// <summary>
        /// string.Equals compares ordinally; two null Parameters count as equal, but null and an
        /// empty string do not.
        /// </summary>
        [System
            .Runtime
            .CompilerServices
            .MethodImpl(
                System
                    .Runtime
                    .CompilerServices
                    .MethodImplOptions
                    .NoInlining)]
        public
        static
        bool
        operator
            ==(
            LicenseCommand x,
            LicenseCommand y)
        {
            return
                (x.Code == y.Code) && (x.CommandType == y.CommandType) && (string
                                                                               .Equals(
                                                                                   x
                                                                                       .Parameters,
                                                                                   y
                                                                                       .Parameters));
            ;
        }

        [System
            .Runtime
            .CompilerServices
            .MethodImpl(
                System
                    .Runtime
                    .CompilerServices
                    .MethodImplOptions
                    .NoInlining)]
        public
        static
        bool
        operator
            !=(
            LicenseCommand x,
            LicenseCommand y)
        {
            return !(x == y);
        }

        [System
            .Runtime
            .CompilerServices
            .MethodImpl(
                System
                    .Runtime
                    .CompilerServices
                    .MethodImplOptions
                    .NoInlining)]
        public
        static
        LicenseCommand

        GetCommand(
            byte [] input)
        {
            // The starting value only supplies the type and the size; PtrToStructure replaces it.
            LicenseCommand command = LicenseConstants.cmd;

            byte[] buffer = new byte[Marshal.SizeOf(command)];

            // Input shorter than the struct is not copied, and the zeroed buffer is read instead,
            // giving Code 0, CommandType 0 and empty Parameters. Bytes past the struct size are
            // ignored.
            if (input.Length >= Marshal.SizeOf(command))
                Array.Copy(input, 0, buffer, 0, Marshal.SizeOf(command));

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(command));
            Marshal.Copy(buffer, 0, ptr, Marshal.SizeOf(command));

            // Parameters is read up to the first zero byte in its slot.
            command = (LicenseCommand) Marshal.PtrToStructure(ptr, command.GetType());
            Marshal.FreeHGlobal(ptr);

            return command;
        }

        [System
            .Runtime
            .CompilerServices
            .MethodImpl(
                System
                    .Runtime
                    .CompilerServices
                    .MethodImplOptions
                    .NoInlining)]
        public
        byte []

        GetBytes()
        {
            // A Parameters longer than 123 characters is cut so that the 124-byte slot keeps a
            // terminating zero.
            byte[] buffer = new byte[Marshal.SizeOf(this)];

            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(this));
            Marshal.StructureToPtr(this, ptr, false);
            Marshal.Copy(ptr, buffer, 0, Marshal.SizeOf(this));
            Marshal.FreeHGlobal(ptr);

            return buffer;
        }

        /// <summary>
        /// Both bytes are 0 and Parameters is null here, so this value is not == to a command that
        /// GetCommand reads from short input, whose Parameters is empty.
        /// </summary>
        public static LicenseCommand Empty = new LicenseCommand();
       
    }
}
