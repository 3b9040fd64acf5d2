// Stands for the review web service (not reachable here): takes the review form's POST, appends
// the review to a file and answers with what it stored.
// Usage: dotnet run --project stubs/ReviewServer [PREFIX [FILE]], by default
// http://localhost:8080/ and reviews.txt.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

var prefix = args.Length > 0 ? args[0] : "http://localhost:8080/";
var file = args.Length > 1 ? args[1] : "reviews.txt";
var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("listening on " + prefix);
while (true)
{
    HttpListenerContext context = listener.GetContext();
    var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
    string review = $"review={form["review"]}\tstar={form["star"]}\tdate={form["date"]}\tID={form["ID"]}";
    File.AppendAllText(file, review + "\n");
    Console.WriteLine(review);
    byte[] answer = Encoding.UTF8.GetBytes("stored " + review);
    context.Response.OutputStream.Write(answer);
    context.Response.Close();
}
