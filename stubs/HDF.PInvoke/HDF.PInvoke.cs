// Replacement for HDF.PInvoke (the HDF Group's .NET bindings of the HDF5 C library), which is not served here.
// Only the H5F, H5G, H5L, H5S, H5D, H5T and H5P members that Hdf5Helper calls, by DllImport into Debian's libhdf5
// (package libhdf5-dev, which links libhdf5_serial.so in the system's library folder on every architecture).
// HDF5 1.10 and later: identifiers (hid_t) are 64-bit.
using System;
using System.Runtime.InteropServices;

namespace HDF.PInvoke
{
    internal static class H5Lib
    {
        internal const string Name = "libhdf5_serial.so";

        [DllImport(Name)]
        internal static extern int H5open();

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlsym(IntPtr handle, string name);

        // The predefined type ids (H5T_NATIVE_DOUBLE etc.) are global variables of the library, set by H5open
        // (HDF5 prints its error stack on stderr when a call fails, as with the real bindings).
        internal static long Global(string name)
        {
            H5open();
            return Marshal.ReadInt64(dlsym(dlopen(Name, 1), name));
        }
    }

    public static class H5F
    {
        public const uint ACC_RDONLY = 0, ACC_RDWR = 1, ACC_TRUNC = 2;

        [DllImport(H5Lib.Name, EntryPoint = "H5Fopen")]
        public static extern long open(string filename, uint flags, long plist = H5P.DEFAULT);

        [DllImport(H5Lib.Name, EntryPoint = "H5Fcreate")]
        public static extern long create(string filename, uint flags, long create_plist = H5P.DEFAULT, long access_plist = H5P.DEFAULT);

        [DllImport(H5Lib.Name, EntryPoint = "H5Fclose")]
        public static extern int close(long file_id);
    }

    public static class H5G
    {
        [DllImport(H5Lib.Name, EntryPoint = "H5Gcreate2")]
        public static extern long create(long loc_id, string name, long lcpl_id = H5P.DEFAULT, long gcpl_id = H5P.DEFAULT, long gapl_id = H5P.DEFAULT);

        [DllImport(H5Lib.Name, EntryPoint = "H5Gclose")]
        public static extern int close(long group_id);
    }

    public static class H5L
    {
        [DllImport(H5Lib.Name, EntryPoint = "H5Lexists")]
        public static extern int exists(long loc_id, string name, long lapl_id = H5P.DEFAULT);

        [DllImport(H5Lib.Name, EntryPoint = "H5Ldelete")]
        public static extern int delete(long loc_id, string name, long lapl_id = H5P.DEFAULT);
    }

    public static class H5S
    {
        public const long ALL = 0;

        [DllImport(H5Lib.Name, EntryPoint = "H5Screate_simple")]
        public static extern long create_simple(int rank, ulong[] dims, ulong[] maxdims);

        [DllImport(H5Lib.Name, EntryPoint = "H5Sget_simple_extent_ndims")]
        public static extern int get_simple_extent_ndims(long space_id);

        [DllImport(H5Lib.Name, EntryPoint = "H5Sget_simple_extent_dims")]
        public static extern int get_simple_extent_dims(long space_id, ulong[] dims, ulong[] maxdims);

        [DllImport(H5Lib.Name, EntryPoint = "H5Sclose")]
        public static extern int close(long space_id);
    }

    public static class H5D
    {
        [DllImport(H5Lib.Name, EntryPoint = "H5Dcreate2")]
        public static extern long create(long loc_id, string name, long type_id, long space_id, long lcpl_id = H5P.DEFAULT, long dcpl_id = H5P.DEFAULT, long dapl_id = H5P.DEFAULT);

        [DllImport(H5Lib.Name, EntryPoint = "H5Dopen2")]
        public static extern long open(long loc_id, string name, long dapl_id = H5P.DEFAULT);

        [DllImport(H5Lib.Name, EntryPoint = "H5Dget_space")]
        public static extern long get_space(long dset_id);

        [DllImport(H5Lib.Name, EntryPoint = "H5Dwrite")]
        public static extern int write(long dset_id, long mem_type_id, long mem_space_id, long file_space_id, long plist_id, IntPtr buf);

        [DllImport(H5Lib.Name, EntryPoint = "H5Dread")]
        public static extern int read(long dset_id, long mem_type_id, long mem_space_id, long file_space_id, long plist_id, IntPtr buf);

        [DllImport(H5Lib.Name, EntryPoint = "H5Dclose")]
        public static extern int close(long dset_id);
    }

    public static class H5T
    {
        public static readonly long NATIVE_DOUBLE = H5Lib.Global("H5T_NATIVE_DOUBLE_g");
    }

    public static class H5P
    {
        public const long DEFAULT = 0;
    }
}
