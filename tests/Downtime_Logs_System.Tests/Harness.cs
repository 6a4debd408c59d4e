using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Downtime_Logs_System.Tests
{
    /// <summary>
    /// A fresh service stand-in (stubs/dlsapi) for one test class, holding only its seed data.
    /// </summary>
    public sealed class Service : IDisposable
    {
        readonly Process process;

        /// <summary>A client of the stand-in, for tests that read or seed its data.</summary>
        public static readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://localhost:5080/") };

        public Service()
        {
            string dir = Path.GetDirectoryName(typeof(Service).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "Downtime_Logs_System.sln"))) dir = Path.GetDirectoryName(dir);
            var start = new ProcessStartInfo("dotnet", "stubs/dlsapi/bin/Debug/net10.0/dlsapi.dll --urls http://localhost:5080")
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            var clock = Stopwatch.StartNew();
            while (true)
            {
                try { if (Client.GetAsync("department").Result.IsSuccessStatusCode) break; }
                catch (AggregateException) { }
                if (clock.Elapsed.TotalSeconds > 30) throw new TimeoutException("service stand-in did not start");
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// The program's way to the service stand-in: each request finishes after the call that
    /// starts it has returned, as over a network. On Mono a request to this machine can finish
    /// inside that call, before the program has done what it does next (such as putting the
    /// list's grid on its page after the list, empty, took it off).
    /// </summary>
    public class Network : DelegatingHandler
    {
        static readonly FieldInfo client = typeof(GlobalVariable).GetField("client", BindingFlags.NonPublic | BindingFlags.Static);

        public Network() : base(new HttpClientHandler()) { }

        /// <summary>Makes the handler the program's way to the service.</summary>
        public static void Connect(Network handler)
        {
            client.SetValue(null, new HttpClient(handler) { BaseAddress = Service.Client.BaseAddress });
        }

        protected sealed override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
        {
            // Called on the UI thread, the request is sent once that thread is back in its
            // message loop.
            await Task.Yield();
            return await Answer(request, token);
        }

        protected virtual Task<HttpResponseMessage> Answer(HttpRequestMessage request, CancellationToken token)
        {
            return base.SendAsync(request, token);
        }
    }

    /// <summary>
    /// While it lives, the program's requests of one method to one route fail, answered with an
    /// error status or, with none given, unanswered as when the service can't be reached; every
    /// other request reaches the service stand-in.
    /// </summary>
    public sealed class Fault : Network
    {
        readonly HttpMethod method;
        readonly string route;
        readonly HttpStatusCode? status;

        public Fault(HttpMethod method, string route, HttpStatusCode? status = HttpStatusCode.InternalServerError)
        {
            this.method = method;
            this.route = route;
            this.status = status;
            Connect(this);
        }

        /// <summary>
        /// Presses a form's button, answering its question Yes, while the service refuses the
        /// route; returns once the answer to the refusal (the second message) has shown.
        /// </summary>
        public static void Press(Form form, string button, HttpMethod method, string route)
        {
            Ui.Messages.Clear();
            Ui.Answer(DialogResult.Yes);
            using (new Fault(method, route))
            {
                Ui.Field<SimpleButton>(form, button).PerformClick();
                Ui.Until(() => Ui.Messages.Count == 2);
                Session.Idle(form);
            }
        }

        protected override Task<HttpResponseMessage> Answer(HttpRequestMessage request, CancellationToken token)
        {
            if (request.Method != method || request.RequestUri.AbsolutePath.Trim('/') != route) return base.Answer(request, token);
            if (status == null) return Task.FromException<HttpResponseMessage>(new HttpRequestException("No connection could be made to the service"));
            return Task.FromResult(new HttpResponseMessage(status.Value) { RequestMessage = request });
        }

        protected override void Dispose(bool disposing)
        {
            // Requests still on their way finish through this one.
            if (disposing) Connect(new Network());
        }
    }

    /// <summary>
    /// Runs every test on one UI thread, pumps its messages, and answers the program's message
    /// boxes in order, keeping what they said.
    /// </summary>
    public static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        static readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        static BlockingCollection<Action> work;
        static System.Windows.Forms.Timer timer;

        public static void Run(Action test)
        {
            if (work == null)
            {
                work = new BlockingCollection<Action>();
                var thread = new Thread(() => { foreach (var a in work.GetConsumingEnumerable()) a(); });
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
            }
            Exception error = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    Messages.Clear();
                    answers.Clear();
                    Network.Connect(new Network());
                    if (timer == null)
                    {
                        timer = new System.Windows.Forms.Timer { Interval = 50 };
                        timer.Tick += (s, e) => AnswerBoxes();
                        timer.Start();
                    }
                    test();
                }
                catch (Exception e) { error = e; }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) { f.Hide(); f.Dispose(); }
                    // libgdiplus is not safe across threads: the test's drawing objects are
                    // finalized now, while this thread draws nothing.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    done.Set();
                }
            });
            done.Wait();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        static void AnswerBoxes()
        {
            foreach (var box in Application.OpenForms.OfType<XtraMessageBoxForm>().Where(b => b.Visible).ToList())
            {
                Messages.Add(box.Message);
                box.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
            }
        }

        /// <summary>The answers the next message boxes get (OK when none is left).</summary>
        public static void Answer(params DialogResult[] results)
        {
            foreach (var r in results) answers.Enqueue(r);
        }

        /// <summary>Pumps messages until the condition holds.</summary>
        public static void Until(Func<bool> condition, int seconds = 20)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("still waiting; messages: " + string.Join(" | ", Messages));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Pumps messages for a while, for work that shows no sign when it ends.</summary>
        public static void Settle(int ms = 700)
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>A field of a form, private or not.</summary>
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);
        }
    }

    /// <summary>
    /// The user's way into the program: the login window, then the main window's menu.
    /// </summary>
    public static class Session
    {
        /// <summary>Logs in through a login window and returns the main window it opens.</summary>
        public static main Login(string user, string password = null)
        {
            var form = new login();
            form.Show();
            form.textEditUsername.Text = user;
            form.textEditPassword.Text = password ?? user;
            form.simpleButtonLogin.PerformClick();
            Ui.Until(() => Application.OpenForms.OfType<main>().Any(m => m.Visible));
            return Application.OpenForms.OfType<main>().First(m => m.Visible);
        }

        /// <summary>Opens an area's dashboard from the main window's menu, once it has loaded.</summary>
        public static T Open<T>(main window, string element) where T : Form
        {
            var menu = Ui.Field<DevExpress.XtraBars.Navigation.AccordionControl>(window, "accordionControl1");
            menu.SelectedElement = Ui.Field<DevExpress.XtraBars.Navigation.AccordionControlElement>(window, element);
            var dashboard = Ui.Field<Panel>(window, "panel1").Controls.OfType<T>().Single();
            Idle(dashboard);
            return dashboard;
        }

        /// <summary>Waits until no progress overlay is open on the form.</summary>
        public static void Idle(Control form)
        {
            Ui.Settle(300);
            Ui.Until(() => form.Controls.Find(DevExpress.XtraSplashScreen.SplashScreenManager.OverlayLabelName, true).Length == 0);
        }
    }
}
