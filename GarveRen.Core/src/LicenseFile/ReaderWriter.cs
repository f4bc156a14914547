#nullable enable

using Serilog;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GarveRen.Core.LicenseFile
{
    public class ReaderWriter : IReaderWriter
    {
        private static readonly ILogger Logger = Log.ForContext<ReaderWriter>();

        /// <summary>
        /// Lazy so the schema is loaded once per process; a load failure is cached as null and
        /// never retried.
        /// </summary>
        private static readonly Lazy<XmlSchemaSet?> XsdSchemaSet = new Lazy<XmlSchemaSet?>(LoadSchemaFromEmbeddedResource);

        private readonly ILicenseModelFactory licenseModelFactory;

        /// <summary>
        /// Built once per instance and reused for every read and write of the licence root type.
        /// </summary>
        private readonly XmlSerializer serializer = new XmlSerializer(typeof(TelvilinElectronicsLicenseFile));

        public ReaderWriter(ILicenseModelFactory licenseModelFactory)
        {
            this.licenseModelFactory = licenseModelFactory;
        }

        public ILicenseModel? Read(Stream stream)
        {
            try
            {
                // CloseInput is false so the caller keeps ownership of the stream after reading.
                var readerSettings = new XmlReaderSettings
                {
                    CloseInput = false,
                    Schemas = XsdSchemaSet.Value,
                    ValidationType = ValidationType.Schema,
                    ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.AllowXmlAttributes |
                                System.Xml.Schema.XmlSchemaValidationFlags.ProcessIdentityConstraints |
                                System.Xml.Schema.XmlSchemaValidationFlags.ProcessInlineSchema |
                                System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings
                };
                // Validation problems are only logged, so a file that breaks the schema can still
                // deserialize if the serializer accepts it.
                readerSettings.ValidationEventHandler += (_, args) => Logger.Information("{Severity} {Message}", args.Severity, args.Message);
                using (var reader = XmlReader.Create(stream, readerSettings))
                {
                    // Yields null when the root is not a licence file; the factory then receives
                    // null despite the suppression.
                    var licenseFile = serializer.Deserialize(reader) as TelvilinElectronicsLicenseFile;
                    return licenseModelFactory.Create(licenseFile!);
                }
            }
            catch (Exception exception)
            {
                // Read never throws; any failure, including schema or factory errors, becomes a
                // null result.
                Logger.Fatal(exception, "Failed to read license from stream.");
                return default;
            }
        }

        /// <summary>
        /// Unlike Read, write failures are logged and rethrown, so callers must handle exceptions.
        /// </summary>
        public void Write(ILicenseModel licenseModel, Stream stream)
        {
            try
            {
                // CloseOutput is false so the caller's stream stays open after the writer is
                // disposed.
                var writerSettings = new XmlWriterSettings
                {
                    CloseOutput = false,
                    OmitXmlDeclaration = true,
                    Encoding = Encoding.UTF8,
                    NamespaceHandling = NamespaceHandling.OmitDuplicates,
                    Indent = true
                };

                using (var writer = XmlWriter.Create(stream, writerSettings))
                {
                    // The model is converted inside the writer scope, so a conversion failure can
                    // leave a partially written or empty stream.
                    var licenseFile = licenseModelFactory.Create(licenseModel);
                    serializer.Serialize(writer, licenseFile);
                }
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception, "Failed to write license to the stream.");
                throw;
            }

        }

        /// <summary>
        /// Creates or truncates the file before serializing, so a failed write leaves it empty or
        /// partial.
        /// </summary>
        public void Write(ILicenseModel licenseModel, string fileName)
        {
            try
            {
                // CloseOutput is true, so disposing the XmlWriter also closes the StreamWriter it
                // wraps.
                var writerSettings = new XmlWriterSettings
                {
                    CloseOutput = true,
                    OmitXmlDeclaration = true,
                    Encoding = Encoding.UTF8,
                    NamespaceHandling = NamespaceHandling.OmitDuplicates,
                    Indent = true
                };
                using (var streamWriter = File.CreateText(fileName))
                using (var writer = XmlWriter.Create(streamWriter, writerSettings))
                {
                    var licenseFile = licenseModelFactory.Create(licenseModel);
                    serializer.Serialize(writer, licenseFile);
                }
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception, "Failed to write license to the stream.");
                throw;
            }
        }

        /// <summary>
        /// Returns null on any failure; Read then validates against no schema and still runs.
        /// </summary>
        private static XmlSchemaSet? LoadSchemaFromEmbeddedResource()
        {
            try
            {
                var stream =
                    typeof(TelvilinElectronicsLicenseFile).Assembly
                        .GetManifestResourceStream(
                            "GarveRen.Core.LicenseFile.TelvilinElectronicsLicenseFile.xsd");
                var settings = new XmlReaderSettings
                {
                    ValidationType = ValidationType.Schema,
                    ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.ProcessIdentityConstraints |
                                      System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings
                };
                // Throws when the resource name is not found, which lands in the catch and yields
                // null.
                using (var reader = XmlReader.Create(stream!, settings))
                {
                    // A null resolver stops the schema set from fetching external includes or
                    // imports.
                    var schemaSet = new XmlSchemaSet { XmlResolver = null };
                    schemaSet.Add(XmlSchema.Read(reader, default));
                    // Compiling here surfaces schema errors once, before any licence is read.
                    schemaSet.Compile();
                    return schemaSet;
                }
            }
            catch (Exception e)
            {
                Logger.Fatal(e, "Failed to read schema file from embedded resource.");
                return default;
            }
        }
    }
}
