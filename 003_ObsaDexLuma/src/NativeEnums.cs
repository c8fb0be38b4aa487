namespace ObsaDex.Luma {

// The native engine's enums. Their values travel to native code as int; the member names of the
// native declarations are not used by any caller here, so none are declared.

public enum OutputSizeOptions {
}

public enum MP4VideoProfile {
}

public enum MP4VideoLevel {
}

public enum MP4VideoBitrateMode {
}

public enum MP4AudioBitrateAverage {
}

public enum CSRenderLib_Renderer {
}

public enum DecodingFramework {
}

}
