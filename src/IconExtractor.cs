using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using TAFactory.IconPack;

public sealed class IconExtractor
{
	public static Icon ExtractBestIcon(string path)
	{
		Icon result = null;
		try
		{
			if (path != null)
			{
				List<Icon> list = IconHelper.ExtractAllIcons(path);
				if (list.Count > 0)
				{
					result = list.FirstOrDefault((Icon i) => i.Width == 32);
					if (result == null)
					{
						result = list.FirstOrDefault((Icon i) => i.Width == 24);
					}
					if (result == null)
					{
						result = list.FirstOrDefault((Icon i) => i.Width == 16);
					}
					// All icons but the chosen one are disposed here, and the caller owns the
					// returned icon; if none had a preferred width, all are disposed and the
					// fallback below runs.
					list.Where((Icon i) => i != result).ToList().ForEach((Icon i) => i.Dispose());
				}
				if (result == null)
				{
					result = IconSource.ExtractIconFromSource(path);
				}
				return result;
			}
		}
		catch (Exception)
		{
			try
			{
				// On any exception the fallback is tried once more; if it also throws, result is
				// returned as it stood.
				return IconSource.ExtractIconFromSource(path);
			}
			catch (Exception)
			{
			}
		}
		return result;
	}

	public static string ExtractIconAsPngUri(string path)
	{
		string resultIconPath = null;
		Icon icon = null;
		try
		{
			if (path != null)
			{
				List<Icon> list = IconHelper.ExtractAllIcons(path);
				if (list.Count > 0)
				{
					icon = list.FirstOrDefault((Icon i) => i.Width == 32);
					if (icon == null)
					{
						icon = list.FirstOrDefault((Icon i) => i.Width == 24);
					}
					if (icon == null)
					{
						icon = list.FirstOrDefault((Icon i) => i.Width == 16);
					}
				}
				// Returns null when neither a preferred size nor the fallback yields an icon.
				if (icon != null)
				{
					resultIconPath = SaveIconAsPng(icon);
				}
				else
				{
					icon = IconSource.ExtractIconFromSource(path);
					if (icon != null)
					{
						resultIconPath = SaveIconAsPng(icon);
					}
				}
			}
		}
		catch (Exception)
		{
			try
			{
				icon = IconSource.ExtractIconFromSource(path);
				if (icon != null)
				{
					resultIconPath = SaveIconAsPng(icon);
				}
			}
			catch (Exception)
			{
			}
		}
		return resultIconPath;
	}

	public static string SaveIconAsPng(Icon favIcon)
	{
		string fileName = Path.Combine(AppContext.AppFavIconPath, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".png");
		using Icon resized = new Icon(favIcon, new System.Drawing.Size(32, 32));
		using Bitmap bitmap = Bitmap.FromHicon(resized.Handle);
		bitmap.Save(fileName, ImageFormat.Png);
		return "file://" + fileName.Replace('\\', '/');
	}

	public string ImageToDataUrl(System.Drawing.Image image, ImageFormat format)
	{
		MemoryStream memoryStream = new MemoryStream();
		// The image is written in the given format, which the prefix names.
		image.Save(memoryStream, format);
		string base64 = Convert.ToBase64String(memoryStream.ToArray());
		memoryStream.Close();
		return string.Format("url(data:image/{0};base64,{1})", format.ToString().ToLower(), base64);
	}

	public static string SaveBitmapAsPng(Bitmap img)
	{
		// Returns an empty string, not null, when anything fails; the bitmap is stretched to 24x24
		// before saving.
		string result = "";
		try
		{
			string pngPath = Path.Combine(AppContext.AppFavIconPath, Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".png");
			using Bitmap scaled = new Bitmap(img, new System.Drawing.Size(24, 24));
			scaled.Save(pngPath, ImageFormat.Png);
			result = "file://" + pngPath.Replace('\\', '/');
		}
		catch (Exception ex)
		{
			AppContext.Log.WriteLog("cIconExtractor|CreateIconFromImage|", ex);
		}
		return result;
	}
}
