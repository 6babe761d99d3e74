"""python_code on intensity signals made here: |E|^2 of complex Ornstein-Uhlenbeck fields E, g1 = exp(-rate tau)."""
import numpy as np
import pytest
from scipy.signal import lfilter

import python_code as pc

SR = 20000
T, N, TETA, LAM = 25.0, 1.33, 90.0, 632.8e-9
# Textbook case, water at 25 C: eta = 0.890 mPa s, q = 1.868e7 1/m, a 100 nm sphere has D = 4.91e-12 m2/s
Q_TEXTBOOK = 1.868e7
RATE_100NM = 4.91e-12 * Q_TEXTBOOK ** 2   # 1713 1/s


def rate(d_nm):
    return RATE_100NM * 100 / d_nm


def intensity(seed, rates, weights, n=1000000):
    rng = np.random.default_rng(seed)
    e = 0
    for r, w in zip(rates, weights):
        a = np.exp(-r / SR)
        noise = (rng.standard_normal(n) + 1j * rng.standard_normal(n)) * np.sqrt((1 - a * a) / 2)
        e = e + np.sqrt(w) * lfilter([1], [1, -a], noise)
    return np.abs(e) ** 2


@pytest.fixture(scope="module")
def mono():
    return intensity(1, [RATE_100NM], [1])


@pytest.fixture(scope="module")
def mixture():
    return intensity(2, [rate(30), rate(300)], [0.5, 0.5])


def test_q_viscosity_and_stokes_einstein_for_the_textbook_case():
    q = pc._q(N, TETA, LAM)
    assert q == pytest.approx(Q_TEXTBOOK, rel=1e-3)
    assert pc._viscosity(T) == pytest.approx(0.890e-3, rel=0.01)
    assert pc._stokes_einstein(100e-9, T, q) == pytest.approx(RATE_100NM, rel=0.01)
    assert pc._stokes_einstein(RATE_100NM, T, q) == pytest.approx(100e-9, rel=0.01)


def test_autocorrelation_follows_siegert_up_to_max_lag(mono):
    acf = pc.autocor_out(mono, 100)
    assert len(acf) == 101 and len(pc.autocor_out(mono[:50], 100)) == 50
    lags = np.array([0, 2, 6, 20])
    assert np.array(acf)[lags] == pytest.approx(np.exp(-2 * RATE_100NM * lags / SR), abs=0.03)


def test_cumulant_gives_back_rate_and_diameter_within_5_percent(mono):
    d, mu2, gamma = pc.cumolant(mono, SR, T, N, TETA, LAM)
    assert gamma == pytest.approx(RATE_100NM, rel=0.05)
    assert d == pytest.approx(100, rel=0.05)
    assert abs(mu2) / gamma ** 2 < 0.1


def test_window_is_many_correlation_times_and_bounded_by_the_signal(mono):
    tau_c = 1 / (2 * RATE_100NM)
    assert pc.windows_size(mono, SR) == pytest.approx(pc.WINDOW_CORR_TIMES * tau_c, rel=0.1)
    assert pc.windows_size(mono[:2000], SR) == pytest.approx(2000 / SR)


def test_gamma_plot_is_the_gaussian_of_the_mean_rate_and_mean_mu2():
    axis, phi = map(np.array, pc.gamma_plot([1e4, 3e4, 0], [1000, 1200, 0]))
    assert axis[np.argmax(phi)] == pytest.approx(1100, rel=0.01)
    assert np.trapz(phi, axis) == pytest.approx(1, rel=0.01)
    assert np.sqrt(np.trapz(phi * (axis - 1100) ** 2, axis)) == pytest.approx(np.sqrt(2e4), rel=0.02)


def test_analyze_gaussians_finds_each_peak_and_its_share():
    x = np.geomspace(1, 1e4, 100)
    y = np.exp(-(x - 30) ** 2 / 18) + np.exp(-(x - 300) ** 2 / 1800)
    peaks = pc.analyze_gaussians(x, y)
    assert [p["mean (mu)"] for p in peaks] == pytest.approx([30, 300], rel=0.02)
    assert [p["sigma"] for p in peaks] == pytest.approx([3, 30], rel=0.1)
    assert [p["intensity (%)"] for p in peaks] == pytest.approx([50, 50], abs=2)


def two_peaks(x, dist):
    peaks = pc.analyze_gaussians(x * 1e9, dist)
    assert len(peaks) == 2
    assert [p["mean (mu)"] for p in peaks] == pytest.approx([30, 300], rel=0.25)
    assert [p["intensity (%)"] for p in peaks] == pytest.approx([50, 50], abs=10)


def test_process_finds_two_sizes_and_converts_to_number_and_volume(mixture):
    rilt, ai, num, vol, rsize = pc.analize().process(mixture, SR, 1.59, N, T, LAM, TETA, [], "")
    assert rsize == pytest.approx(np.geomspace(*pc.DEFAULT_RANGE, pc.GRID_POINTS) * 1e-9)
    two_peaks(rsize, rilt)
    two_peaks(rsize, ai)
    for dist in (rilt, ai, num, vol):
        assert dist.shape == rsize.shape and dist.min() >= 0 and dist.sum() == pytest.approx(1)
    small = rsize < 100e-9
    assert num[small].sum() > 0.99 and rilt[small].sum() < vol[small].sum() < num[small].sum()


def test_process_honours_rspace_and_peaks(mixture):
    _, ai, _, _, rsize = pc.analize().process(mixture, SR, 1.59, N, T, LAM, TETA, np.array([10.0, 1000.0]), "30,300")
    assert rsize[0] == pytest.approx(10e-9) and rsize[-1] == pytest.approx(1000e-9)
    two_peaks(rsize, ai)
    _, one, _, _, rsize = pc.analize().process(mixture, SR, 1.59, N, T, LAM, TETA, [], "100")
    assert len(pc.analyze_gaussians(rsize * 1e9, one)) == 1


def test_too_short_signal_gives_an_empty_result():
    short = [1.0, 2.0, 1.0]
    assert pc.autocor_out([1.0], 100) == []
    assert pc.cumolant(short, SR, T, N, TETA, LAM) == (0.0, 0.0, 0.0)
    assert pc.windows_size(short, SR) == pytest.approx(3 / SR)
    assert [a.size for a in pc.analize().process(np.array(short), SR, 1.59, N, T, LAM, TETA, [], "")] == [0] * 5
    assert pc.analyze_gaussians(np.geomspace(1, 1e4, 100), np.zeros(100)) == []
    assert pc.gamma_plot([], []) == ([], [])
