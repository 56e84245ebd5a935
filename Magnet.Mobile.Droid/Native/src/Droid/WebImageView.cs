/*
 * An image view that loads a picture from a URL and keeps a copy on disk, named by the URL's MD5
 * hash. DownloadImage shows the cached file directly when it exists. Otherwise it downloads on a
 * background task, saves the bytes to the cache and sets the bitmap on the UI thread.
 */
using System;
using System.IO;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Magnet.Mobile.Droid
{
	public class WebImageView : ImageView
	{
		private byte[] _data;
		/// <summary>
		/// Shared by all instances. The Images folder under the personal folder is created on first
		/// access.
		/// </summary>
		private static string _imageCacheFolder;

		public string Url { get; set; }
		public byte[] Data { get { return _data; } set { _data = value; } }

		public static string ImageCacheFolder
		{
			get
			{
				if (_imageCacheFolder == null)
				{
					_imageCacheFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Images");

					if (!Directory.Exists(_imageCacheFolder))
						Directory.CreateDirectory(_imageCacheFolder);
				}

				return _imageCacheFolder;
			}
		}

		public WebImageView(Context context) : base(context)
		{
			Initialize();
		}

		public WebImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		private void Initialize()
		{

		}

		public void DownloadImage(string url)
		{
			Url = url;

			if (IsFileCached(url))
			{
				SetImageURI(Android.Net.Uri.Parse(GetCachedFilePath(url)));
				return;
			}
			else
			{

				System.Threading.Tasks.Task.Run(() =>
				{
					var imageBitmap = GetImageBitmapFromUrl(url);

					if (imageBitmap != null)
					{
						((Activity)Context).RunOnUiThread(() =>
						{
							// Skips the bitmap if DownloadImage was called again with another URL
							// in the meantime, so a late download cannot overwrite a newer image.
							if (Url == url)
								SetImageBitmap(imageBitmap);
						});
					}
				});

			}
		}

		private bool IsFileCached(string url)
		{
			if (File.Exists(GetCachedFilePath(url)))
				return true;

			return false;
		}

		private byte[] GetCachedFile(string url)
		{
			if (File.Exists(GetCachedFilePath(url)))
				return File.ReadAllBytes(GetCachedFilePath(url));

			return null;
		}

		private string GetCachedFilePath(string url)
		{
			string filename = SecurityHelper.GetMD5(url) + ".jpg";

			return Path.Combine(ImageCacheFolder, filename);
		}

		private Bitmap GetImageBitmapFromUrl(string url)
		{
			Bitmap imageBitmap = null;

			// Exceptions are swallowed. A failed download leaves imageBitmap null, so
			// DownloadImage sets nothing.
			try
			{
				using (var webClient = new WebClient())
				{
					// Data then holds the most recently downloaded bytes, written from the
					// background task.
					_data = webClient.DownloadData(url);
					if (_data != null && _data.Length > 0)
					{
						imageBitmap = BitmapFactory.DecodeByteArray(_data, 0, _data.Length);

						string filename = SecurityHelper.GetMD5(url) + ".jpg";
						File.WriteAllBytes(Path.Combine(ImageCacheFolder, filename), _data);
					}
				}
			}
			catch (Exception)
			{

			}

			return imageBitmap;
		}
	}
}
