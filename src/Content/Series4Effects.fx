// Placeholder for the water effect: the stand-in renderer takes any technique and parameter.
