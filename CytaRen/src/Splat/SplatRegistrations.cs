/*
 * Sets up the Splat locator for the device and license services. SetupIOC registers
 * device-manager, reader-writer, license-model-factory and license-key-encoder entries on
 * Locator.CurrentMutable. Each entry resolves its own dependencies from the given resolver only
 * when first requested, so the order of registration does not matter. RegisterConstant adds a
 * ready-made instance to the same locator.
 */
using System;
using SYRAVEXDevice.Infos;
using GarveRen.Avalonia;
using GarveRen.Avalonia.ViewModels;
using GarveRen.Core;
using GarveRen.Core.LicenseFile;
using CytaRen.Core;

namespace Splat
{
	static class SplatRegistrations
	{

		public static void Register<TInterface,TConcrete>()
		{
		}

		public static void Register<TInterface,TConcrete>(string contract)
		{
		}

		public static void RegisterLazySingleton<TInterface,TConcrete>()
		{
		}

		public static void RegisterLazySingleton<TInterface,TConcrete>(System.Threading.LazyThreadSafetyMode mode)
		{
		}

		public static void RegisterLazySingleton<TInterface,TConcrete>(string contract)
		{
		}

		public static void RegisterLazySingleton<TInterface,TConcrete>(string contract, System.Threading.LazyThreadSafetyMode mode)
		{
		}

		public static void Register<T>()
		{
		}

		public static void Register<T>(string contract)
		{
		}

		public static void RegisterLazySingleton<T>()
		{
		}

		public static void RegisterLazySingleton<T>(string contract)
		{
		}

		public static void RegisterConstant<T>(T instance)
		{
			// The default for string is null, so this is the registration without a contract that
			// a plain GetService<T>() lookup finds.
			Locator.CurrentMutable.RegisterConstant(instance, default);
		}

		public static void RegisterConstant<T>(T instance, string contract)
		{
			Locator.CurrentMutable.RegisterConstant(instance, contract);
		}

		public static void SetupIOC()
		{
			// Lookups go through the global locator, while the registrations below always target
			// Locator.CurrentMutable, whichever resolver is passed.
			SetupIOCInternal(Splat.Locator.GetLocator());
		}

		public static void SetupIOC(Splat.IDependencyResolver resolver)
		{
			SetupIOCInternal(resolver);
		}

		static void SetupIOCInternal(Splat.IDependencyResolver resolver)
		{
			// Setup Locator
			Locator.CurrentMutable.Register(() => new DeviceManager((ILicenseKeyEncoder)resolver.GetService(typeof(GarveRen.Core.ILicenseKeyEncoder), null), (ILicenseModelFactory)resolver.GetService(typeof(GarveRen.Core.ILicenseModelFactory), null)), typeof(IDeviceManager), null);

			// The Lazy is created once per setup call and captured by both registrations below.
			// The IReaderWriter entry and the Lazy<IReaderWriter> entry therefore share one
			// instance, which is built on the first Value access.
			var readerWriter = new Lazy<IReaderWriter>(() => new ReaderWriter((ILicenseModelFactory)resolver.GetService(typeof(GarveRen.Core.ILicenseModelFactory), null)));
			Locator.CurrentMutable.Register(() => readerWriter, typeof(System.Lazy<GarveRen.Core.LicenseFile.IReaderWriter>), null);
			Locator.CurrentMutable.Register(() => readerWriter.Value, typeof(GarveRen.Core.LicenseFile.IReaderWriter), null);

			// Same shared-lazy pattern: ReaderWriter and DeviceManager both draw on this single
			// factory, which needs IHardwareInfoMapping when first built.
			var licenseModelFactory = new Lazy<ILicenseModelFactory>(() => new LicenseModelFactory<LicenseModelViewModel>((IHardwareInfoMapping)resolver.GetService(typeof(SYRAVEXDevice.Infos.IHardwareInfoMapping), null)));
			Locator.CurrentMutable.Register(() => licenseModelFactory, typeof(System.Lazy<GarveRen.Core.ILicenseModelFactory>), null);
			Locator.CurrentMutable.Register(() => licenseModelFactory.Value, typeof(GarveRen.Core.ILicenseModelFactory), null);

			var ILicenseKeyEncoderRegistration = new Lazy<ILicenseKeyEncoder>(() => new LicenseKeyEncoder((IKeyEncryption)((IReadonlyDependencyResolver)resolver).GetService(typeof(GarveRen.Core.IKeyEncryption), (string)null)));
			Locator.CurrentMutable.Register(() => ILicenseKeyEncoderRegistration, typeof(System.Lazy<GarveRen.Core.ILicenseKeyEncoder>), (string)null);
			Locator.CurrentMutable.Register(() => ILicenseKeyEncoderRegistration.Value, typeof(GarveRen.Core.ILicenseKeyEncoder), (string)null);

		}
	}
}
