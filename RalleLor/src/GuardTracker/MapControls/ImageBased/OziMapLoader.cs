/*
 * Builds a map from a calibration file: OziMapInfo supplies the title, image path and control
 * points, the image file is located as stored, beside the calibration file or under other importer
 * extensions, and the importer matched to that file name reads the tiled image. Any failure yields
 * null rather than an exception.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;
using RalleLor.Gis;
using RalleLor.TileEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
	public class OziMapLoader : MapLoader {
		readonly IMultiScaleTiledBitmapLoaderService bitmapImporterService;

		public OziMapLoader(IMultiScaleTiledBitmapLoaderService bitmapImporterService) {
			this.bitmapImporterService = bitmapImporterService;
		}
		public override ImageBasedMap LoadMap(string fileName) {
			try {
				// The image lookup falls back to the calibration file's folder, so that directory
				// is passed as the root path.
				using (StreamReader reader = new StreamReader(fileName, Encoding.Default)) {
					return LoadMapCore(reader, Path.GetDirectoryName(fileName));
				}
			}
			catch {
				return null;
			}
		}
		protected internal virtual ImageBasedMap LoadMapCore(StreamReader reader, string rootPath) {
			OziMapInfo ozimap = new OziMapInfo();
			ozimap.Load(reader);
			string imageFileName = CalculateMapImageFileName(rootPath, ozimap.ImagePath);
			if (String.IsNullOrEmpty(imageFileName))
				return null;

			ImportHelper<MultiScaleBitmapFormat, MultiScaleTiledBitmap> helper = new ImportHelper<MultiScaleBitmapFormat, MultiScaleTiledBitmap>();
			IImporter<MultiScaleBitmapFormat, MultiScaleTiledBitmap> importer = helper.GetImporterByFileName(imageFileName, bitmapImporterService);
			if (importer == null)
				return null;

			// The options' Stream is handed to the map, which closes it in Close; on an import
			// exception it is disposed here instead.
			MultiScaleTiledBitmapImporterOptions options = (MultiScaleTiledBitmapImporterOptions)importer.SetupLoading();
			try {
				MultiScaleTiledBitmap image = importer.Import(imageFileName, options);
				if (image == null)
					return null;

				ImageBasedMap result = new ImageBasedMap(image, options.Stream, ozimap.Title, ozimap.ControlPoints, EmptyGeoDecoder.Instance, 0.001);
				return result;
			}
			catch {
				if (options.Stream != null)
					options.Stream.Dispose();
				return null;
			}
		}
		/// <summary>
		/// Tries the stored name, then the same name with each importer's extensions in importer
		/// order: area.bmp with importers for .png then .jpg tries area.bmp, area.png, area.jpg. An
		/// empty string means nothing matched.
		/// </summary>
		protected internal virtual string CalculateMapImageFileName(string rootPath, string imagePath) {
			FileExtensionCollection extensions = PrepareExtensions();
			string result = CalculateMapImageFileNameCore(rootPath, imagePath);
			if (!String.IsNullOrEmpty(result))
				return result;

			int count = extensions.Count;
			for (int i = 0; i < count; i++) {
				imagePath = Path.ChangeExtension(imagePath, extensions[i]);
				result = CalculateMapImageFileNameCore(rootPath, imagePath);
				if (!String.IsNullOrEmpty(result))
					return result;
			}

			return String.Empty;
		}
		FileExtensionCollection PrepareExtensions() {
			FileExtensionCollection result = new FileExtensionCollection();
			List<IImporter<MultiScaleBitmapFormat, MultiScaleTiledBitmap>> importers = bitmapImporterService.GetImporters();
			int count = importers.Count;
			for (int i = 0; i < count; i++)
				result.AddRange(importers[i].Filter.Extensions);
			return result;
		}
		/// <summary>
		/// Checks the path as given first, then only its file name inside rootPath:
		/// C:\Maps\area.jpg with root /data checks /data/area.jpg. A name without separators is
		/// used whole, since LastIndexOfAny gives -1.
		/// </summary>
		protected internal virtual string CalculateMapImageFileNameCore(string rootPath, string imagePath) {
			if(File.Exists(imagePath))
				return imagePath;

			// The stored path may be a Windows one: its file name follows the last '\' or '/'.
			string fullImagePath = Path.Combine(rootPath, imagePath.Substring(imagePath.LastIndexOfAny(new[] { '\\', '/' }) + 1));
			if (File.Exists(fullImagePath))
				return fullImagePath;

			return String.Empty;
		}
	}
}
