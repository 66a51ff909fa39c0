/*
 * Stores, returns and removes files under the site's UploadFile folder through web methods, plus a
 * form-post upload for images. Each method first builds a physical path with Server.MapPath and
 * then passes it through IsInsideFolder before it touches the disk, so every read, write and
 * delete stays inside UploadFile. Results and failures both come back as text (UTF-8 bytes from
 * DownloadFile) with an Error: prefix instead of exceptions, so callers must inspect the returned
 * text.
 */
using BLL;
using MySqlDAL;
using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.Services;

namespace seldeRel
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class UploadService : System.Web.Services.WebService
    {
        /// <summary>
        /// 允许上传的文件类型：图片与文档，不收服务器可执行的页面
        /// </summary>
        private static readonly string[] AllowedExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".pdf", ".txt", ".doc", ".docx", ".xls", ".xlsx" };

        /// <summary>
        /// Writes content to UploadFile/DirName/fileName and creates the folder if it is missing.
        /// It never overwrites an existing file. On success it returns 成功 followed by the folder
        /// part that comes after UploadFile.
        /// </summary>
        [WebMethod]
        public string UploadFile(byte[] content, string fileName,string DirName)
        {
            // LastIndexOf finds the last dot. For ".txt" it is 0, which fails here; for "a.b.txt"
            // it is 3, so only the final extension counts.
            int index = fileName.LastIndexOf(".");
            if (index <= 0)
            {
                return "Error:没有扩展名";
            }
            // A trailing dot, as in "report.", makes index+1 equal the length, so the name is
            // rejected.
            if ((index + 1) == fileName.Length)
            {
                return "Error:没有文件名";
            }
            // The extension is lowercased, so ".PNG" matches the list entry ".png".
            if (Array.IndexOf(AllowedExtensions, Path.GetExtension(fileName).ToLowerInvariant()) < 0)
            {
                return "Error:不允许的文件类型";
            }
            try
            {
                string uploadRoot = Server.MapPath("~/UploadFile");
                string root = Server.MapPath("~/UploadFile/" + DirName);
                // Both the target folder and the final file path are checked. A DirName or
                // fileName whose .. segments climb out of the upload tree is rejected before any
                // folder is created.
                if (!IsInsideFolder(uploadRoot, root))
                {
                    return "Error:文件路径无效";
                }
                string serverfilepath = Path.Combine(root, fileName);
                if (!IsInsideFolder(root, serverfilepath))
                {
                    return "Error:文件路径无效";
                }
                if (!Directory.Exists(root))
                {
                    Directory.CreateDirectory(root);
                }
                if (File.Exists(serverfilepath))
                {
                    return "Error:该文件已存在";
                }
                File.WriteAllBytes(serverfilepath, content);
                // Example: for root "D:\site\UploadFile\docs", LastIndexOf finds the folder name
                // and +10 skips its ten letters, which leaves "\docs".
                int uploadFolderIndex = root.LastIndexOf("UploadFile");
                string webroot = root.Substring(uploadFolderIndex + 10);
                return "成功" + webroot;
            }
            catch (Exception ex)
            {
                // Any IO or mapping exception becomes a 失败 message instead of a fault.
                return "失败：" + ex.Message;
            }
        }
        /// <summary>
        /// Reads a whole file from UploadFile and returns its bytes. Every failure comes back as
        /// UTF-8 error text in the same byte array, so callers can tell the two apart only by the
        /// content.
        /// </summary>
        [WebMethod]
        public byte[] DownloadFile(string fileName)
        {
            int index = fileName.LastIndexOf(".");
            if (index <= 0)
            {
                return System.Text.Encoding.UTF8.GetBytes("Error:没有扩展名");
            }
            if ((index + 1) == fileName.Length)
            {
                return System.Text.Encoding.UTF8.GetBytes("Error:没有文件名");
            }
            try
            {
                string root = Server.MapPath("~/UploadFile");
                if (!Directory.Exists(root))
                {
                    return System.Text.Encoding.UTF8.GetBytes("Error:附件目录不存在");
                }
                // fileName is appended to root with no separator added, so it must begin with one,
                // e.g. "\docs\a.pdf".
                string serverfilepath = root + fileName;
                if (!IsInsideFolder(root, serverfilepath))
                {
                    return System.Text.Encoding.UTF8.GetBytes("Error:文件路径无效");
                }
                if (File.Exists(serverfilepath))
                {
                    using (FileStream stream = File.OpenRead(serverfilepath))
                    {
                        // The buffer is sized to the full file length and filled by a single read.
                        byte[] fileBytes = new byte[stream.Length];
                        stream.Read(fileBytes, 0, fileBytes.Length);
                        stream.Close();
                        return fileBytes;
                    }
                }
            }
            catch (Exception ex)
            {
                return System.Text.Encoding.UTF8.GetBytes("Error:读取文件发生异常" + ex.Message);
            }
            // This is reached only when the checks passed but no file exists at the path.
            return System.Text.Encoding.UTF8.GetBytes("Error:找不到附件");
        }

        /// <summary>
        /// Returns an empty string on success. A missing file gives a message without the Error:
        /// prefix that contains the full server path.
        /// </summary>
        [WebMethod]
        public string DeleteFile(string fileName)
        {
            int index = fileName.LastIndexOf(".");
            if (index <= 0)
            {
                return "Error:没有扩展名";
            }
            if ((index + 1) == fileName.Length)
            {
                return "Error:没有文件名";
            }

            try
            {

                string root = Server.MapPath("~/UploadFile");
                if (!Directory.Exists(root))
                {
                    return "Error:附件目录不存在";
                }
                string serverfilepath = root + fileName;
                if (!IsInsideFolder(root, serverfilepath))
                {
                    return "Error:文件路径无效";
                }
                if (File.Exists(serverfilepath))
                {
                    File.Delete(serverfilepath);
                    return "";
                }

                return "找不到该附件:" + serverfilepath;
            }
            catch (Exception ex)
            {
                return "Error:删除文件发生异常:" + ex.Message;
            }

        }

        /// <summary>
        /// Handles a multipart post directly. It saves the posted image under
        /// UploadFile/CustomerCode/Type/ as ClientNo_UserID_imgindex_originalname and writes the
        /// relative URL to the response instead of returning a value.
        /// </summary>
        [WebMethod]
        public void WeChatXcxUpload()
        {
            try
            {
                var file = HttpContext.Current.Request.Files["FileName"];
                var CustomerCode = HttpContext.Current.Request.Form["CustomerCode"];
                var ClientNo = HttpContext.Current.Request.Form["ClientNo"];
                var UserID = HttpContext.Current.Request.Form["UserID"];
                var Imgindex = HttpContext.Current.Request.Form["imgindex"];
                var Type = HttpContext.Current.Request.Form["Type"];
                var relativepath = "/UploadFile/" + CustomerCode + "/" + Type + "/";
                var filedir = Server.MapPath("~/" + relativepath);
                if (!IsInsideFolder(Server.MapPath("~/UploadFile"), filedir))
                {
                    HttpContext.Current.Response.Write("Error:文件路径无效");
                    return;
                }
                if (!(Directory.Exists(filedir)))
                {
                    Directory.CreateDirectory(filedir);
                }
                if (file != null)
                {
                    if (Array.IndexOf(AllowedExtensions, Path.GetExtension(file.FileName).ToLowerInvariant()) < 0)
                    {
                        HttpContext.Current.Response.Write("Error:不允许的文件类型");
                        return;
                    }
                    // Image.FromStream throws for content that is not a decodable image, and the
                    // catch below writes that message back. As a result only images are stored
                    // here, even though the extension list also admits documents.
                    using (Bitmap sourceimg = (Bitmap)Image.FromStream(file.InputStream))  //图片的原大小
                    {
                        relativepath = relativepath + ClientNo + "_" + UserID + "_" + Imgindex + "_" + file.FileName;
                        var dir = HttpContext.Current.Server.MapPath("~");
                        // The full file name is checked against filedir, so a name that contains
                        // separators cannot leave the customer folder.
                        if (!IsInsideFolder(filedir, dir + relativepath))
                        {
                            HttpContext.Current.Response.Write("Error:文件路径无效");
                            return;
                        }
                        System.Diagnostics.Debug.WriteLine("saving " + dir + relativepath);
                        sourceimg.Save(dir + relativepath);  //将文件保存到服务器目录中，供页面调用
                    }
                }
                // When no file was posted, this still writes the folder path, e.g.
                // /UploadFile/C01/avatar/.
                HttpContext.Current.Response.Write(relativepath); //返回图片URL
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// Normalises both paths with GetFullPath, which resolves .. segments, then adds one
        /// separator to each. That way C:\a\UploadFile2\x is not taken as a child of
        /// C:\a\UploadFile. The base folder itself counts as inside, and case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            char[] seps = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string basePath = Path.GetFullPath(baseDir).TrimEnd(seps) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path).TrimEnd(seps) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
