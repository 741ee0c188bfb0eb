/*
 * Callbacks passed around by CallbackFake and FacebookAPI.
 */
public delegate void Callback();

public delegate void Callback<T>(T arg);
