/*
 * Creates Photoshop COM objects by ProgID and registers this factory in Autofac as the single
 * IPhotoshopFactory. Each Create method asks CreateByName for an object and casts it with "as", so
 * a wrong type becomes null rather than an exception. AllInstancesCanBeCreated uses reflection to
 * call every such creator once as a probe.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Autofac;
using Photoshop;

namespace PhotoshopInterop;

public static class ComInteropInitializeExtensions
{
    public static ContainerBuilder UsePhotoshopComInterop(this ContainerBuilder builder)
    {
        builder
            .RegisterType<PhotoshopFactoryWin>()
            .As<IPhotoshopFactory>()
            .SingleInstance();
        return builder;
    }
}

// Stateless interface to one global Photoshop application. Use singletons only.
public class PhotoshopFactoryWin : IPhotoshopFactory
{
    /// <summary>
    /// An unregistered ProgID gives a null type, which is turned into an exception here; an
    /// exception from Activator also propagates.
    /// </summary>
    private static object? CreateByName(string name) => Activator.CreateInstance(Type.GetTypeFromProgID(name) ?? throw new Exception("GetTypeFromProgID(" + name + ") returned null"));
    public bool AllInstancesCanBeCreated()
    {
        var parameters = Array.Empty<object?>();
        // Picks public methods returning types from the Photoshop namespace, here the
        // parameterless creators, so the empty argument array fits each of them.
        var methods = typeof(PhotoshopFactoryWin).GetMethods().Where(m => m.ReturnType.Namespace == "Photoshop").ToArray();
        foreach (var method in methods)
        {
            try
            {
                // Any failure inside a creator arrives wrapped by Invoke and ends the probe with
                // false.
                method.Invoke(this, parameters);
            }
            catch
            {
                return false;
            }
        }
        // An empty method list yields false.
        return methods.Any();
    }


    public bool IsConcurrentReadsSupported => true;

    public Photoshop.Application? CreateApplication() => CreateByName("Photoshop.Application") as Photoshop.Application;
    public Photoshop.Application? RecreateApplication() => CreateApplication();
    /// <summary>
    /// Does nothing and reports false.
    /// </summary>
    public bool TeardownApplication(Photoshop.Application application) => false;

    public Photoshop.ActionList? CreateActionList() => CreateByName("Photoshop.ActionList") as Photoshop.ActionList;
    public Photoshop.ActionReference? CreateActionReference() => CreateByName("Photoshop.ActionReference") as Photoshop.ActionReference;
    public Photoshop.ActionDescriptor? CreateActionDescriptor() => CreateByName("Photoshop.ActionDescriptor") as Photoshop.ActionDescriptor;
    public Photoshop.RGBColor? CreateRGBColor() => CreateByName("Photoshop.RGBColor") as Photoshop.RGBColor;
    public Photoshop.BMPSaveOptions? CreateBMPSaveOptions() => CreateByName("Photoshop.BMPSaveOptions") as Photoshop.BMPSaveOptions;
    public Photoshop.PNGSaveOptions? CreatePNGSaveOptions() => CreateByName("Photoshop.PNGSaveOptions") as Photoshop.PNGSaveOptions;
    public Photoshop.SolidColor? CreateSolidColor() => CreateByName("Photoshop.SolidColor") as Photoshop.SolidColor;
}
