/*
 * Stores and reads per-attempt measurement and analysis arrays in one HDF5 file. The file is laid
 * out as groups /project/sample/attempt, with one 1-D double dataset per array. The save methods
 * open the file read-write, or create it, then build the group chain with CreateGroupRecursive and
 * write each array through WriteArray. The load methods open the file read-only, check that the
 * attempt group exists, and fill each array through ReadArray. Each public call opens and closes
 * its own file handle, and errors are logged through Logger instead of being rethrown.
 */
using HDF.PInvoke;
using System;
using System.Runtime.InteropServices;

public static class Hdf5Helper
{
    /// <summary>
    /// A relative path, so it resolves against the process's current working directory; every
    /// public method reopens this file on each call.
    /// </summary>
    private static string filePath = "calrorex_data.h5";

    /// <summary>
    /// Datasets with the same names are replaced and other datasets in the group are kept. Nothing
    /// is returned, so a caller cannot tell a failed save from a successful one.
    /// </summary>
    public static void SaveAttempt(string project, string sample, string attempt,
        double[] signal, double[] autocorr, double[] gammaParticle, double[] sizeParticle, double[] PDI)
    {
        // -1 means "not opened", so the finally block closes only an id HDF5 actually returned
        // (valid ids are non-negative).
        long file = -1;
        try { 
            // H5F.open returns a negative id when it cannot open the file; the file is then
            // created, and ACC_TRUNC overwrites anything already at that path.
            file = H5F.open(filePath, H5F.ACC_RDWR);
            if (file < 0)
                file = H5F.create(filePath, H5F.ACC_TRUNC); // بسازیم

            // Names are joined unescaped, so a name containing '/' becomes extra group levels;
            // project "P", sample "S1", attempt "3" give "/P/S1/3".
            string basePath = "/" + project + "/" + sample + "/" + attempt;
            // The groups must exist before H5D.create can place datasets inside them.
            CreateGroupRecursive(file, basePath);

            // WriteArray catches its own errors, so if one array fails (a null array included) the
            // rest are still written.
            WriteArray(file, basePath + "/signal", signal);
            WriteArray(file, basePath + "/autocorr_last", autocorr);
            WriteArray(file, basePath + "/gamma_particle", gammaParticle);
            WriteArray(file, basePath + "/size_particle", sizeParticle);
            WriteArray(file, basePath + "/PDI", PDI); 
        }
        catch (Exception ex)
        {
            Logger.Error($"SaveAttempt failed: {ex.Message}");
            Console.WriteLine(ex);
        }
        finally
        { 
            if (file >= 0) H5F.close(file);
        }
    }
    /// <summary>
    /// Same flow as SaveAttempt with different dataset names, so analysis results and raw attempt
    /// data can sit side by side in the same attempt group.
    /// </summary>
    public static void SaveAnalize(string project, string sample, string attempt,
        double[] AnAI, double[] AnSematic, double[] AnNumber,
        double[] AnValume, double[] Rsize, double[] gammax,double[] gammay)
    {
        long file = -1;
        try {
            file = H5F.open(filePath, H5F.ACC_RDWR);
            if (file < 0)
                file = H5F.create(filePath, H5F.ACC_TRUNC); // بسازیم

            string basePath = "/" + project + "/" + sample + "/" + attempt;
            CreateGroupRecursive(file, basePath);

            WriteArray(file, basePath + "/AiAnalize", AnAI);
            WriteArray(file, basePath + "/SematicAnalize", AnSematic);
            WriteArray(file, basePath + "/ValumeAnalize", AnValume);
            WriteArray(file, basePath + "/NumberAnalize", AnNumber);
            WriteArray(file, basePath + "/Rsize", Rsize);
            WriteArray(file, basePath + "/gammax", gammax);
            WriteArray(file, basePath + "/gammay", gammay);
        }
        catch (Exception ex)
        {
            Logger.Error($"SaveAnalize failed: {ex.Message}");
            Console.WriteLine(ex);
        }
        finally
        {
            if (file >= 0) H5F.close(file);
        }
    }

    /// <summary>
    /// Returns true once the attempt group exists, even if some datasets are absent; those outputs
    /// stay null because ReadArray returns null for them.
    /// </summary>
    public static bool Loadanalize(string project, string sample, string attempt,
        out double[] AnAI, out double[] AnSematic, out double[] AnNumber,
        out double[] AnValume, out double[] Rsize, out double[] gammax, out double[] gammay)
    {
        // Out parameters must be assigned before the early returns below.
        AnAI = null; AnSematic = null; AnNumber = null;
        AnValume = null; Rsize = null; gammax = null; gammay = null;
        long file = -1;
        try {
            file = H5F.open(filePath, H5F.ACC_RDONLY);
            if (file < 0) return false;
            string path = "/" + project + "/" + sample + "/" + attempt;
            // H5L.exists returns a positive value if the path exists, 0 if not, and a negative
            // value on error; the code treats both 0 and an error as "not found".
            if (H5L.exists(file, path) <= 0) return false;

            AnNumber = ReadArray(file, path + "/NumberAnalize");
            AnSematic = ReadArray(file, path + "/SematicAnalize");
            AnValume = ReadArray(file, path + "/ValumeAnalize");
            AnAI = ReadArray(file, path + "/AiAnalize");
            Rsize = ReadArray(file, path + "/Rsize");
            gammax = ReadArray(file, path + "/gammax");
            gammay = ReadArray(file, path + "/gammay");

            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"Loadanalize failed: {ex.Message}");
            Console.WriteLine(ex);
            return false;
        }
        finally
        {
            if (file >= 0) H5F.close(file);
        }
    }

    /// <summary>
    /// Writes the whole array as one 1-D dataset sized to its length (1024 values give dims {1024})
    /// in a single H5D.write.
    /// </summary>
    private static void WriteArray(long file, string path, double[] data)
    {
        long space = -1, dset = -1;
        GCHandle handle = default;
        try
        {
            ulong[] dims = { (ulong)data.Length };

            space = H5S.create_simple(1, dims, null);
            // Deleting the link before creating the dataset lets the new array have a different
            // length from the old one.
            if (H5L.exists(file, path) > 0) H5L.delete(file, path); // saved again: the new data replaces the old
            dset = H5D.create(file, path, H5T.NATIVE_DOUBLE, space);
            // Pinning stops the garbage collector from moving the array while native code reads
            // through the raw address.
            handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            H5D.write(dset, H5T.NATIVE_DOUBLE, H5S.ALL, H5S.ALL, H5P.DEFAULT, handle.AddrOfPinnedObject());
        }
        catch (Exception ex)
        {
            Logger.Error($"WriteArray failed: {ex.Message}");
            Console.WriteLine(ex);
        }
        finally
        {
            // Each release is guarded, so after a partial failure only what was actually created
            // is released.
            if (handle.IsAllocated) handle.Free();
            if (dset >= 0) H5D.close(dset);
            if (space >= 0) H5S.close(space);
        }
    }

    /// <summary>
    /// Returns null when the dataset is missing or any step fails; otherwise returns a new array
    /// holding the whole dataset.
    /// </summary>
    private static double[] ReadArray(long file, string path)
    {
        long dset = -1, space = -1;
        GCHandle handle = default;
        try
        {
            if (H5L.exists(file, path) <= 0) return null;

            dset = H5D.open(file, path);
            space = H5D.get_space(dset);

            // The rank is read first so the dims array matches what get_simple_extent_dims fills
            // in.
            int ndims = H5S.get_simple_extent_ndims(space);
            ulong[] dims = new ulong[ndims];
            H5S.get_simple_extent_dims(space, dims, null);

            // Only the first dimension sets the length, which for the 1-D datasets WriteArray
            // creates is the full element count.
            double[] data = new double[(int)dims[0]];
            handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            // Passing NATIVE_DOUBLE as the memory type makes HDF5 convert the stored values to
            // double while reading.
            H5D.read(dset, H5T.NATIVE_DOUBLE, H5S.ALL, H5S.ALL, H5P.DEFAULT, handle.AddrOfPinnedObject());
            return data;
        }
        catch (Exception ex)
        {
            Logger.Error($"ReadArray failed: {ex.Message}");
            Console.WriteLine(ex);
            return null;
        }
        finally
        {
            if (handle.IsAllocated) handle.Free();
            if (space >= 0) H5S.close(space);
            if (dset >= 0) H5D.close(dset);
        }
    }

    /// <summary>
    /// Goes down the path one segment at a time and creates each missing group, because H5G.create
    /// with default properties does not create intermediate groups. For "/P/S1/3" it checks "/P",
    /// then "/P/S1", then "/P/S1/3".
    /// </summary>
    private static void CreateGroupRecursive(long file, string path)
    {
        try {
            // RemoveEmptyEntries drops the empty piece before the leading '/' and any empty
            // segments in between.
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string current = "";
            foreach (var part in parts)
            {
                current += "/" + part;
                if (H5L.exists(file, current) <= 0)
                {
                    // The group handle is closed at once, because the code only needs the group to
                    // exist.
                    H5G.close(H5G.create(file, current));
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error($"CreateGroupRecursive failed: {ex.Message}");
            Console.WriteLine(ex);
        }
    }

    /// <summary>
    /// Reads the five datasets that SaveAttempt writes, with the same rules as Loadanalize: true
    /// once the group exists, and null for any missing array.
    /// </summary>
    public static bool LoadAttempt(string project, string sample, string attempt,
    out double[] signal, out double[] autocorr, out double[] gammaParticle,
    out double[] sizeParticle, out double[] PDI)
    {
        signal = null; autocorr = null; gammaParticle = null; sizeParticle = null; PDI = null;
        long file = -1;
        try {
            file = H5F.open(filePath, H5F.ACC_RDONLY);
            if (file < 0) return false;

            string path = "/" + project + "/" + sample + "/" + attempt;
            if (H5L.exists(file, path) <= 0) return false;

            signal = ReadArray(file, path + "/signal");
            autocorr = ReadArray(file, path + "/autocorr_last");
            gammaParticle = ReadArray(file, path + "/gamma_particle");
            sizeParticle = ReadArray(file, path + "/size_particle");
            PDI = ReadArray(file, path + "/PDI");

            return true;
        }
        catch (Exception ex)
        {
            Logger.Error($"LoadAttempt failed: {ex.Message}");
            Console.WriteLine(ex);
            return false;
        }
        finally
        {
            if (file >= 0) H5F.close(file);
        }
    }

    // ---------- حذف سمپل ----------
    public static bool DeleteSample(string project, string sample)
    {
        // Unlinks the whole sample group, which removes every attempt under it at once; it returns
        // false if the file or the sample does not exist.
        long file = -1;
        try {
            file = H5F.open(filePath, H5F.ACC_RDWR);
            if (file < 0) return false;

            string path = "/" + project + "/" + sample;
            if (H5L.exists(file, path) <= 0) return false;
            return H5L.delete(file, path) >= 0;
        }
        catch (Exception ex)
        {
            Logger.Error($"DeleteSample failed: {ex.Message}");
            Console.WriteLine(ex);
            return false;
        }
        finally
        {
            if (file >= 0) H5F.close(file);
        }
    }
}
