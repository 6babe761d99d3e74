/*
 * Bridges .NET code to an embedded Python 3.10 runtime shipped next to the application, exposing
 * signal-analysis routines written in a Python script module. Initialize must run first: it points
 * Python.NET at the bundled DLL, sets PYTHONHOME, PYTHONPATH and PATH, starts the engine, adds the
 * PythonCode folder to sys.path, imports python_code and keeps both that module and the object
 * returned by its analize() in static fields. Each other public method takes the GIL, copies .NET
 * arrays into Python lists or numpy arrays, calls one function on those stored objects and
 * converts the reply back to .NET types. Failures are logged and printed rather than rethrown, so
 * callers get null, zeros or an empty list instead of an exception.
 */
using Python.Runtime;
using System;
using System.Collections.Generic;
using System.IO;

public static class PythonService
{
    /// <summary>
    /// Imported python_code module; stays null if Initialize has not run or the import failed, and
    /// calls through it then fail inside their try blocks and return their fallback values.
    /// </summary>
    private static dynamic pythonModule;
    /// <summary>
    /// Object returned by python_code.analize() during Initialize; only Process uses it.
    /// </summary>
    private static dynamic analizemadule;
    private static bool _initialized = false;
    /// <summary>
    /// Ensures only one Python engine is initialized per process.
    /// Safe to call multiple times.
    /// </summary>
    public static void Initialize()
    {
        try
        {
            // Guard against multiple initializations causing errors

            if (_initialized)
                return;
            // The bundled python310.dll is a native library, so it can only load into a process of
            // matching bitness; this line shows which one is running.
            Console.WriteLine("Is64BitProcess: " + Environment.Is64BitProcess);

            string appPath = AppDomain.CurrentDomain.BaseDirectory;
            string pythonHomeDir = Path.Combine(appPath, "PythonRuntime"); // Where python310.dll, python.exe, etc. are

            // Set environment variables for embedded Python
            Runtime.PythonDLL = Path.Combine(pythonHomeDir, "python310.dll");
            // PYTHONHOME and PYTHONPATH are read when the interpreter starts, so they must be set
            // before PythonEngine.Initialize below.
            Environment.SetEnvironmentVariable("PYTHONHOME", pythonHomeDir);
            string pathStandardLib = Path.Combine(pythonHomeDir, "Lib");
            string pathSitePackagesDirectly = Path.Combine(pythonHomeDir, "Lib", "site-packages");
            // Semicolon is the Windows path-list separator; the standard library is searched
            // before site-packages.
            string pythonPath = $"{pathStandardLib};{pathSitePackagesDirectly}";
            Environment.SetEnvironmentVariable("PYTHONPATH", pythonPath);
            // Add the Python directory to PATH
            Environment.SetEnvironmentVariable("PATH",
                Environment.GetEnvironmentVariable("PATH") + ";" + pythonHomeDir);

            // Starts the interpreter using the DLL path and environment variables set above; it
            // has to come after them.
            PythonEngine.Initialize();

            

            // The imports below touch Python objects, so they run while holding the GIL.
            using (Py.GIL())
            {
                try
                {
                    dynamic sys = Py.Import("sys");
                    string scriptsFolder = Path.Combine(appPath, "PythonCode");
                    // Adding the scripts folder lets the next import find python_code there.
                    sys.path.append(scriptsFolder);
                    // Pre-import the script into a module
                    pythonModule = Py.Import("python_code");
                    // analize() is called once here, and its result is reused by every later
                    // Process call.
                    analizemadule = pythonModule.analize();
                }
                catch (Exception ex)
                {
                    Logger.Error("Python initialization failed: " + ex.Message);
                    Console.WriteLine($"{ex}");
                }

            }
            // Reached whenever the engine started, even if the script import above failed, so a
            // later Initialize call returns early and does not retry the import.
            _initialized = true;
            
        }
        catch (Exception ex)
        {
            // If anything before the flag fails, _initialized stays false and the next call
            // repeats the whole setup.
            Logger.Error("Initialization error: " + ex.Message);
            Console.WriteLine($"{ex}");
        }
    }

    /// <summary>
    /// Compute autocorrelation (ACF) with lags 0..maxLag.
    /// </summary>

    public static double[] ComputeAcf(double[] signal, int maxLag)
    {
        try
        {
            using (Py.GIL())
            {
                try
                {

                    // Use pre-imported module

                    var pyList = new PyList();
                    // Each sample becomes a Python float; an empty signal is sent as an empty
                    // list.
                    foreach (var x in signal)
                    {
                        pyList.Append(new PyFloat(x));
                    }

                    dynamic pythonResult = pythonModule.autocor_out(pyList, maxLag);
                    // Wraps the returned object as a PyList so it can be measured and indexed one
                    // element at a time.
                    var flat = new PyList(pythonResult);

                    // Flatten it into a 1D .NET array
                    double[] net1d = new double[flat.Length()];
                    for (int i = 0; i < net1d.Length; i++)
                    {
                        net1d[i] = flat[i].As<double>();
                    }
                    return net1d;
                }
                catch (Exception ex)
                {
                    Logger.Error("ComputeAcf failed: " + ex.Message);
                    Console.WriteLine($"{ex}");
                    // A null return means the Python call or conversion failed; callers must check
                    // for it.
                    return null;
                }
            }
        }
        catch (Exception ex)
        {
            // This outer catch covers failures around acquiring the GIL itself, such as calling
            // before the engine has started.
            Logger.Error("GIL error in ComputeAcf: " + ex.Message);
            Console.WriteLine($"{ex}");
            return null;
        }
    }
    /// <summary>
    /// Asks windows_size for a value derived from the signal and sample rate SR; 0 is returned on
    /// any failure, so a real result of 0 cannot be told apart from an error.
    /// </summary>
    public static float windows(double[] signal, int SR)
    {
        try{
            using (Py.GIL())
            {
                try
                {

                    // Use pre-imported module

                    var pyList = new PyList();
                    foreach (var x in signal)
                    {
                        pyList.Append(new PyFloat(x));
                    }

                    dynamic pythonResult = pythonModule.windows_size(pyList, SR);

                    // The Python number is read as a double and then narrowed to float.
                    return (float)pythonResult.As<double>();
                
                }
                catch (Exception ex)
                {
                    Logger.Error("windows calculation failed: " + ex.Message);
                    Console.WriteLine($"{ex}");
                    return 0;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error("GIL error in windows: " + ex.Message);
            Console.WriteLine($"{ex}");
            return 0;
        }
    }

    /// <summary>
    /// Given mu2 and gamma arrays, returns (DeltaGamma, Phi) for the gamma plot.
    /// </summary>
    public static (double[] DeltaGamma, double[] Phi) GammaPlot(double[] mu2, double[] gamma)
    {
        try
        {
            using (Py.GIL())
            {
                try
                {
                    var pyMu2 = new PyList();
                    // mu2 and gamma are copied into separate lists; their lengths are not compared
                    // here.
                    foreach (var x in mu2) pyMu2.Append(new PyFloat(x));

                    var pyGamma = new PyList();
                    foreach (var x in gamma) pyGamma.Append(new PyFloat(x));

                    // Call Python
                    dynamic pyResult = pythonModule.gamma_plot(pyMu2, pyGamma);

                    // 'pyResult' is expected to be a tuple of two Python objects
                    // Convert back to .NET double[]
                    double[] dg = pyResult[0].As<double[]>();
                    // Each tuple element is converted straight into a .NET double array.
                    double[] fi = pyResult[1].As<double[]>();
                    return (dg, fi);
                }

                catch (Exception ex)
                {
                    Logger.Error("GammaPlot failed: " + ex.Message);
                    Console.WriteLine($"{ex}");
                    // On failure both arrays are null.
                    return (null, null);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error("GIL error in GammaPlot: " + ex.Message);
            Console.WriteLine($"{ex}");
            return (null, null);
        }
    }

    /// <summary>
    /// Returns three scalars read from the tuple produced by the Python function cumolant; on any
    /// failure all three are 0.
    /// </summary>
    public static (float d_abs, float mu2, float gamma) cumolant(
    double[] signal,
    int SR,
    int temp,
    float RI,
    float teta,
    float lasarBW
    )
    {
        try
        {
            using (Py.GIL())
            {
                try
                {
                    // Convert .NET double[] to Python list
                    var pyList = new PyList();
                    foreach (var x in signal)
                        pyList.Append(new PyFloat(x));

                    // Arguments are passed positionally, so their order must match the Python
                    // function signature.
                    dynamic pythonResult = pythonModule.cumolant(
                        pyList, SR, temp, RI, teta, lasarBW);

                    return (
                        (float)pythonResult[0].As<double>(),   // d_abs
                        (float)pythonResult[1].As<double>(),   // mu2
                        (float)pythonResult[2].As<double>()    // gamma
                    );
                }
                catch (PythonException ex)
                {
                    // Python-side errors are logged separately from other errors, but both paths
                    // return the same zeros.
                    Logger.Error("Cumulant calculation failed: " + ex.Message);
                    Console.WriteLine($"{ex}");
                    return (0, 0, 0);
                }
                catch (Exception ex)
                {
                    Logger.Error("Unexpected error in cumolant: " + ex.Message);
                    Console.WriteLine($"{ex}");
                    return (0, 0, 0);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error("GIL error in cumolant: " + ex.Message);
            Console.WriteLine($"{ex}");
            return (0, 0, 0);
        }
    }
    public static List<(float Mu, float Sigma, float Intensity)> jadval(double[] x, double[] y )
    {
        // This empty list is what every failure path returns, so callers never get null.
        var result = new List<(float, float, float)>();
        
        try
        {
            using (Py.GIL())
            {
                try
                {
                    // 1) Convert x and y to Python lists
                    var pyX = new PyList();
                    // x values are multiplied by 1e9 before sending, for example 2.5e-9 becomes
                    // 2.5; y values are sent unchanged.
                    foreach (var val in x) pyX.Append(new PyFloat(val * 1e9));

                    var pyY = new PyList();
                    foreach (var val in y) pyY.Append(new PyFloat(val));

                    // 2) Call analyze_gaussians(x,y), which returns a Python list of results
                    dynamic pyResults = pythonModule.analyze_gaussians(pyX, pyY);

                    // 3) To safely iterate, get its length, then index each item:
                    int count = (int)pyResults.__len__();
                    // An empty Python result is logged and returned as an empty list.
                    if (count == 0)
                    {
                        Logger.Error("jadval: Python returned empty results list.");
                        return result;
                    }

                    var listTuples = new List<(float, float, float)>();
                    for (int i = 0; i < count; i++)
                    {
                        // Each item is indexed by string keys, so the Python side must supply
                        // "mean (mu)", "sigma" and "intensity (%)".
                        dynamic item = pyResults[i];

                        // Extract mu
                        float mu = (float)item["mean (mu)"].As<double>();
                        // Extract sigma
                        float sigma = (float)(2.0 * item["sigma"].As<double>());
                        // Extract intensity
                        float intensity = (float)item["intensity (%)"].As<double>();

                        // Sigma is stored as twice the Python value, for example 3.0 becomes 6.0;
                        // mu and intensity are only narrowed to float.
                        listTuples.Add((mu, sigma, intensity));
                    }

                    // 4) Return list of tuples
                    return listTuples;
                }
                catch (PythonException pex)
                {
                    // Unlike the other methods, these catches log without printing the exception
                    // to the console.
                    Logger.Error("jadval Python error: " + pex.Message);
                    return result;
                }
                catch (Exception ex)
                {
                    Logger.Error("jadval unexpected error: " + ex.Message);
                    return result;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error("jadval GIL error: " + ex.Message);
            return result;
        }
    }
    /// <summary>
    /// Holds the five arrays returned by process, in tuple positions 0 to 4; any one can be null if
    /// its conversion failed.
    /// </summary>
    public class AnalizeResult
    {
        public double[] ResultRilt { get; set; }
        public double[] ResultAI { get; set; }
        public double[] ResultNum { get; set; }
        public double[] ResultVol { get; set; }
        public double[] rsize { get; set; }
    }


    /// <summary>
    /// Runs the Python analysis and returns its result arrays.
    /// </summary>
    public static AnalizeResult Process(
    double[] Si,
    double SR_in,
    double RI_solvent,
    double RI_solute,
    double temp,
    double lamda,
    double theta_deg,
    double[] Rspace = null,
    string peaks = ""
)
    {
        try
        {
            using (Py.GIL())
            {
                try
                {
                    // 1. Convert C# arrays to numpy arrays
                    dynamic np = Py.Import("numpy");
                    // The numpy module is imported on each call, and the signal is sent as a numpy
                    // array.
                    var npSi = np.array(Si);
                    dynamic npRspace;
                    // A null or empty Rspace is sent as an empty Python list instead of a numpy
                    // array.
                    if (Rspace == null || Rspace.Length == 0)
                    {
                        npRspace = new PyList(); // or just pass an empty list
                    }
                    else
                    {
                        npRspace = np.array(Rspace);
                    }

                    // 2. Call Python function process()
                    var result = analizemadule.process(npSi, SR_in, RI_solute, RI_solvent, temp, lamda, theta_deg, npRspace, peaks);
                    // 3. Convert Python return to C# types

                    var r = new AnalizeResult();
                    // The call above passes RI_solute before RI_solvent, the reverse of this
                    // method's parameter order. Each tuple element is converted separately, so one
                    // failed conversion nulls only that property.
                    r.ResultRilt = ConvertToDoubleArray(result[0]);
                    r.ResultAI = ConvertToDoubleArray(result[1]);
                    r.ResultNum = ConvertToDoubleArray(result[2]);
                    r.ResultVol = ConvertToDoubleArray(result[3]);
                    r.rsize = ConvertToDoubleArray(result[4]);

                    return r;
                }
                catch (Exception ex)
                {
                    Logger.Error("Process failed: " + ex.Message);
                    Console.WriteLine($"{ex}");
                    // Null means the call itself failed, as opposed to a single null property.
                    return null;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error("GIL error in Process: " + ex.Message);
            Console.WriteLine($"{ex}");
            return null;
        }
    }

    // Helper to convert Python ndarray to C# double[]
    private static double[] ConvertToDoubleArray(dynamic npArray)
    {
        // Runs under the caller's GIL and does not take one itself, so it must only be called from
        // inside a GIL block.
        try{
            dynamic np = Py.Import("numpy");
            // Flattening turns an array of any shape into one dimension in numpy's default
            // row-major order, for example a 2x3 array becomes 6 values.
            var flatArray = np.ndarray.flatten(npArray);
            int length = (int)flatArray.__len__();
            var result = new double[length];
            for (int i = 0; i < length; i++)
            {
                // Each element is converted to double through a dynamic cast.
                result[i] = (double)flatArray[i];
            }
            return result;
        }
        catch (Exception ex)
        {
            Logger.Error("Conversion failed: " + ex.Message);
            Console.WriteLine($"{ex}");
            // Returns null for this array only; the caller keeps going with the remaining arrays.
            return null;
        }
    }
}
