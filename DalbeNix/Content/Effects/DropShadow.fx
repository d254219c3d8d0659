// Placeholder: the XNA stand-in loads an Effect by name and reads nothing from this file.
