/*
 * Replaces MVC's JsonResult serialization with Json.NET. Output is indented, dates use ISO format
 * and reference loops are skipped rather than failing, and the content type defaults to
 * application/json.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GalraRo.Web
{

    public class JsonResult : System.Web.Mvc.JsonResult
    {

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            var response = context.HttpContext.Response;
            response.ContentType = !string.IsNullOrEmpty(ContentType) ? ContentType : "application/json";
            if (ContentEncoding != null)
                response.ContentEncoding = ContentEncoding;

            // ReferenceLoopHandling.Ignore drops a property that points back to an object already
            // being serialized, so cyclic graphs produce output instead of an exception.
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                Converters = new List<JsonConverter> { new IsoDateTimeConverter() },
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            };
            var serializedObject = JsonConvert.SerializeObject(Data, settings);

            response.Write(serializedObject);
        }
    }
}
