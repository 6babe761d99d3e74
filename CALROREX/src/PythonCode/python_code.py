"""Dynamic light scattering analysis called by PythonService (numpy and scipy only).

autocor_out      normalized intensity autocorrelation g2(tau) - 1 by FFT, lags 0..maxLag samples.
windows_size     processing window (s): WINDOW_CORR_TIMES correlation times 1 / (2 gamma) of g2 (cumulant
                 gamma), at most the whole signal.
cumolant         second-order cumulant fit of ln g1 (Siegert: g2 - 1 = beta g1^2) over the initial decay,
                 diameter by Stokes-Einstein with q = 4 pi n sin(theta / 2) / lambda and water viscosity at T.
gamma_plot       Gaussian decay-rate distribution for the mean rate and the mean second cumulant.
analyze_gaussians peaks of a size distribution, each fitted by a Gaussian, with its share of the area.
analize.process  size distributions from g1: regularized non-negative inverse Laplace transform
                 ("General purpose", CONTIN-like), "Multiple narrow modes", and number and volume distributions.

A signal too short (or too flat) to correlate gives an empty result: [] , (0, 0, 0), empty arrays.
"""
import numpy as np
from scipy.optimize import curve_fit, least_squares, nnls
from scipy.signal import find_peaks
from scipy.special import spherical_jn, spherical_yn

KB = 1.380649e-23
WINDOW_CORR_TIMES = 1000
FIT_CUTOFF = 0.1            # cumulant fit while g2 - 1 stays above this share of its value at lag 1
GRID_POINTS = 100
DEFAULT_RANGE = (1.0, 10000.0)   # nm
ALPHA_GENERAL = 0.01
ALPHA_NARROW = 0.001
WEIGHT_FLOOR = 0.01         # of the largest g1, in the weights of the last NNLS step


def _acf(signal, max_lag):
    """g2 - 1 = <I(t) I(t + tau)> / <I>^2 - 1 at lags 0..max_lag (fewer for a shorter signal), by FFT."""
    x = np.asarray(signal, dtype=float).ravel()
    n = x.size
    lags = min(int(max_lag), n - 1)
    if n < 2 or lags < 0 or x.mean() == 0:
        return np.zeros(0)
    f = np.fft.rfft(x, 2 * n)
    g = np.fft.irfft(f * np.conj(f))[:lags + 1] / np.arange(n, n - lags - 1, -1)
    return g / x.mean() ** 2 - 1


def _cumulant_fit(y, sr):
    """(gamma, mu2, beta) from g2 - 1 at lags 0.., or None; weights g2 - 1 on ln (ISO 22412)."""
    if y.size < 4 or y[1] <= 0:
        return None
    below = np.nonzero(y[1:] < FIT_CUTOFF * y[1])[0]
    m = max(below[0] if below.size else y.size - 1, 3)
    lag = np.arange(1, m + 1)
    keep = y[lag] > 0
    if keep.sum() < 3:
        return None
    yk = y[lag][keep]
    c2, c1, c0 = np.polyfit(lag[keep] / sr, 0.5 * np.log(yk), 2, w=yk)
    return -c1, 2 * c2, np.exp(2 * c0)


def _viscosity(temp):
    """Water, Pa s (Vogel equation), temp in degrees C."""
    return 2.414e-5 * 10 ** (247.8 / (temp + 273.15 - 140.0))


def _q(n, teta, lam):
    return 4 * np.pi * n * np.sin(np.radians(teta) / 2) / lam


def _stokes_einstein(v, temp, q):
    """kT q^2 / (3 pi eta v): the g1 decay rate D q^2 (1/s) of diameter v (m), or the diameter (m) of rate v."""
    return KB * (temp + 273.15) * q ** 2 / (3 * np.pi * _viscosity(temp) * v)


def autocor_out(signal, maxLag):
    return _acf(signal, maxLag).tolist()


def windows_size(signal, SR):
    x = np.asarray(signal, dtype=float).ravel()
    fit = _cumulant_fit(_acf(x, x.size // 2), SR)
    if fit is None or fit[0] <= 0:
        return float(x.size / SR)
    return float(min(x.size / SR, WINDOW_CORR_TIMES / (2 * fit[0])))


def cumolant(signal, SR, temp, RI, teta, lasarBW):
    fit = _cumulant_fit(_acf(signal, len(signal) // 2), SR)
    if fit is None or fit[0] <= 0:
        return 0.0, 0.0, 0.0
    d = _stokes_einstein(fit[0], temp, _q(RI, teta, lasarBW))
    return float(d * 1e9), float(fit[1]), float(fit[0])


def gamma_plot(mu2, gamma):
    """Windows whose fit failed (gamma 0, as the host stores them) are left out of the means."""
    g = np.asarray(gamma, dtype=float).ravel()
    m = np.asarray(mu2, dtype=float).ravel()[:g.size]
    ok = g[:m.size] > 0
    if not ok.any():
        return [], []
    mean = g[:m.size][ok].mean()
    s = np.sqrt(max(m[ok].mean(), 0.0)) or 0.01 * mean
    axis = np.linspace(max(mean - 4 * s, 0.0), mean + 4 * s, 201)
    phi = np.exp(-(axis - mean) ** 2 / (2 * s * s)) / (s * np.sqrt(2 * np.pi))
    return axis.tolist(), phi.tolist()


def _gauss(x, a, mu, s):
    return a * np.exp(-(x - mu) ** 2 / (2 * s * s))


def analyze_gaussians(x, y):
    """Peaks of y over sizes x (nm). The share is the area over ln x, the axis the distributions are drawn on."""
    x = np.asarray(x, dtype=float).ravel()
    y = np.clip(np.asarray(y, dtype=float).ravel(), 0, None)
    if x.size != y.size or x.size < 3 or y.max() <= 0 or (x <= 0).any():
        return []
    u = np.log(x)
    total = np.trapz(y, u)
    peaks = find_peaks(np.r_[0, y, 0], prominence=0.05 * y.max())[0] - 1
    cuts = [0] + [p + np.argmin(y[p:r + 1]) for p, r in zip(peaks[:-1], peaks[1:])] + [x.size - 1]
    out = []
    for p, lo, hi in zip(peaks, cuts[:-1], cuts[1:]):
        xs, ys = x[lo:hi + 1], y[lo:hi + 1]
        mu = np.sum(xs * ys) / ys.sum()
        s = np.sqrt(np.sum(ys * (xs - mu) ** 2) / ys.sum()) or x[p] * 0.01
        try:
            bounds = ((0, xs[0], 0), (np.inf, xs[-1], np.inf))
            _, mu, s = curve_fit(_gauss, xs, ys, p0=(y[p], x[p], s), bounds=bounds)[0]
        except (RuntimeError, TypeError, ValueError):
            pass
        out.append({"mean (mu)": float(mu), "sigma": float(s),
                    "intensity (%)": float(100 * np.trapz(ys, u[lo:hi + 1]) / total)})
    return out


def _contin(k, y, alpha):
    """CONTIN-like: a >= 0 and a baseline b minimizing |(K a)^2 + b - y|^2 + (alpha |K| |L a|)^2, L the second
    difference; y is g2 - 1, K a is g1 (Siegert, beta folded into a), so g1 is weighed by its noise. A last
    linearized NNLS step about that solution sets the unused sizes to exactly zero."""
    n = k.shape[1]
    lmat = np.diff(np.eye(n), 2, axis=0) * alpha * np.linalg.norm(k, 2)

    def res(p):
        return np.r_[(k @ p[:n]) ** 2 + p[n] - y, lmat @ p[:n]]

    def jac(p):
        return np.vstack([np.c_[2 * (k @ p[:n])[:, None] * k, np.ones(len(y))], np.c_[lmat, np.zeros(n - 2)]])

    p0 = np.r_[np.full(n, np.sqrt(max(y[0], 1e-6)) / n), 0]
    p = least_squares(res, p0, jac=jac, bounds=(np.r_[np.zeros(n), -np.inf], np.inf), ftol=1e-6, max_nfev=50).x
    w = 2 * np.maximum(k @ p[:n], WEIGHT_FLOOR * (k @ p[:n]).max())
    g1 = np.sign(y - p[n]) * np.sqrt(np.abs(y - p[n]))
    return nnls(np.vstack([w[:, None] * k, lmat]), np.r_[w * g1, np.zeros(n - 2)], maxiter=50 * n)[0]


def _modes(k, y, u, starts):
    """Narrow Gaussian modes in ln d, started at the given ln d; g2 - 1 = (K modes)^2 + b as in _contin."""
    du, n = u[1] - u[0], len(starts)

    def dist(p):
        a, mu, s = p[:n], p[n:2 * n], p[2 * n:3 * n]
        return np.sum(a[:, None] * np.exp(-(u - mu[:, None]) ** 2 / (2 * s[:, None] ** 2)), axis=0)

    a0 = np.sqrt(max(y[0], 1e-6)) / (2 * n * np.sqrt(2 * np.pi))   # grid sum sqrt(g2 - 1) over the modes
    p0 = np.r_[np.full(n, a0), starts, np.full(n, 2 * du), 0]
    lo = np.r_[np.zeros(n), np.full(n, u[0]), np.full(n, du / 2), -np.inf]
    hi = np.r_[np.full(n, np.inf), np.full(n, u[-1]), np.full(n, 10 * du), np.inf]
    return dist(least_squares(lambda p: (k @ dist(p)) ** 2 + p[-1] - y, p0, bounds=(lo, hi)).x)


def _mie_s1(d, m, n_med, lam, teta):
    """|S1(theta)|^2 of a sphere (Mie): intensity scattered per particle, vertical polarization."""
    mu = np.cos(np.radians(teta))
    out = np.empty(d.size)
    for i, x in enumerate(np.pi * d * n_med / lam):
        n = np.arange(1, int(x + 4 * x ** (1 / 3) + 2) + 1)
        jx, jxd = spherical_jn(n, x), spherical_jn(n, x, True)
        hx, hxd = jx + 1j * spherical_yn(n, x), jxd + 1j * spherical_yn(n, x, True)
        jm, jmd = spherical_jn(n, m * x), spherical_jn(n, m * x, True)
        psi, dpsi, xi, dxi = x * jx, jx + x * jxd, x * hx, hx + x * hxd
        psim, dpsim = m * x * jm, jm + m * x * jmd
        a = (m * psim * dpsi - psi * dpsim) / (m * psim * dxi - xi * dpsim)
        b = (psim * dpsi - m * psi * dpsim) / (psim * dxi - m * xi * dpsim)
        pi = np.zeros(n.size + 1)
        pi[1] = 1.0
        for j in range(2, n.size + 1):
            pi[j] = ((2 * j - 1) * mu * pi[j - 1] - j * pi[j - 2]) / (j - 1)
        tau = n * mu * pi[1:] - (n + 1) * pi[:-1]
        out[i] = abs(np.sum((2 * n + 1) / (n * (n + 1)) * (a * pi[1:] + b * tau))) ** 2
    return out


def _norm(a):
    s = a.sum()
    return a / s if s > 0 else a


class analize:
    def process(self, Si, SR_in, RI_solute, RI_solvent, temp, lamda, theta_deg, Rspace, peaks):
        """Returns (Rilt, AI, Num, Vol, rsize), each distribution normalized to sum 1 over the grid.

        rsize: GRID_POINTS diameters (m), log-spaced over Rspace = [min, max] nm, else DEFAULT_RANGE.
        Rilt: "General purpose", regularized non-negative inversion of g1 (_contin). AI: "Multiple narrow modes",
        weaker regularization, or, when peaks lists sizes in nm ("30,300"), that many narrow modes started there.
        Num = Rilt / |S1|^2 and Vol = Num d^3, |S1|^2 the Mie intensity per sphere at theta_deg: relative
        index m = RI_solute / RI_solvent, size parameter pi d RI_solvent / lamda (m = 1 is taken as 1.001).
        RI_solvent is also the n in q; temp in degrees C, lamda in metres.
        """
        empty = (np.zeros(0),) * 5
        r = np.asarray(Rspace, dtype=float).ravel()
        lo, hi = (r.min(), r.max()) if r.size >= 2 and r.min() > 0 else DEFAULT_RANGE
        d = np.geomspace(lo, hi, GRID_POINTS) * 1e-9
        y = _acf(Si, np.size(Si) // 2)
        if _cumulant_fit(y, SR_in) is None:
            return empty
        lag = np.unique(np.geomspace(1, y.size - 1, 200).astype(int))
        y = y[lag]
        k = np.exp(-np.outer(lag / SR_in, _stokes_einstein(d, temp, _q(RI_solvent, theta_deg, lamda))))
        rilt = _norm(_contin(k, y, ALPHA_GENERAL))
        starts = [float(s) for s in str(peaks or "").split(",") if s.strip()]
        if starts:
            u = np.log(d)
            ai = _norm(_modes(k, y, u, np.clip(np.log(np.array(starts) * 1e-9), u[0], u[-1])))
        else:
            ai = _norm(_contin(k, y, ALPHA_NARROW))
        m = RI_solute / RI_solvent
        num = _norm(rilt / _mie_s1(d, m if abs(m - 1) > 1e-3 else 1.001, RI_solvent, lamda, theta_deg))
        return rilt, ai, num, _norm(num * d ** 3), d
