using System;

/// <summary>
/// This interface is declared in the global namespace, not in Selmelix.
/// </summary>
public interface IScreenshotManager
    {
    void CaptureAndUpload(String bundleId, String filename);
    }
