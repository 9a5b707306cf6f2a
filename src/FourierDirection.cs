using UnityEngine;

/// <summary>
/// Direction is based on the normal FFT direction
/// A Fourier transform with a forward normal direction moves from a time domain
/// to a frequency domain.
/// An Inverse transform with a backward normal direction moves from the frequency domain
/// back to the time domain.
/// </summary>
public enum FourierDirection
{
    /// <summary>
    /// The values are signed so that a direction can serve directly as the sign of the transform
    /// exponent.
    /// </summary>
    Forward = 1,
    Backward = -1
}
