/*
 * Lists device names in a flow panel: devices known on this PC first, then library devices whose
 * unique id is not among them, with a name shown at most once. Events from Common and Library
 * rebuild or adjust the list, each handler first moving itself onto the UI thread. Hovering an
 * item arms a timer that shows a callout with the device's details once the pointer rests.
 * Removing a device asks two questions, first about the device and then about its measurements,
 * and reloads both device lists from the cloud when logged in. Export writes chosen devices to a
 * file, and import adds them and restarts the program.
 */
#region usings

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using ElreTec.Model;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using System.Drawing;

#endregion usings

namespace ElreTec.View
{
    public partial class MyDevices : UserControl
    {
        /// <summary>
        /// One callout is shared by every item, so only one is ever visible. The constructor sets
        /// its width to a quarter of the flow width minus 20; with the designer width of 1009 that
        /// gives 989 / 4 = 247 after integer division.
        /// </summary>
        readonly Callout _helpCallout = new Callout();

        public MyDevices()
        {
            InitializeComponent();
            _helpCallout.Width = (this.devicesFlow.Width - 20) / 4;

            PopulateDevicesList();

            // These events can be raised off the UI thread, so each handler below checks
            // InvokeRequired before it touches controls.
            Common.OnKnownDeviceAdded += Common_OnKnownDeviceAdded;
            Common.OnKnownDeviceRemoved += Common_OnKnownDeviceRemoved;
            Common.OnKnownDeviceUpdated += Common_OnKnownDeviceUpdated;

            Library.OnLibraryDevicesChanged += Library_OnLibraryDevicesChanged;
        }

        private void Library_OnLibraryDevicesChanged()
        {
            if (InvokeRequired)
            {
                // Re-enters this same method on the UI thread. The return stops a second rebuild
                // from running on the calling thread.
                Invoke(new Library.LibraryDevicesChanged(Library_OnLibraryDevicesChanged));
                return;
            }

            // The panel must be cleared first, because AddDevice skips names already shown and
            // stale items would otherwise stay.
            ClearDevices();
            PopulateDevicesList();
        }

        private void PopulateDevicesList()
        {
            lblMyDevices.Text = "My devices (this PC)";

            // Known devices go first, so they take precedence. A library device is added only when
            // no known device has its UniqueId, and AddDevice also drops repeated names. For
            // example, known "A" with id 1 and library "A" with id 2 still yield one item.
            foreach (KnownDevice b in Common.KnownDevices)
            {
                AddDevice(b.Name);
            }

            foreach (KnownLibraryDevice libdev in Library.LibraryDevices)
            {
                if (!Common.KnownDevices.Exists(x => x.UniqueId == libdev.UniqueId))
                {
                    AddDevice(libdev.Name);
                }
            }
        }

        private void ClearDevices()
        {
            this.devicesFlow.Controls.Clear();
        }

        private void AddDevice(string name)
        {
            if (!DeviceExists(name))
            {
                // Item width is a third of the flow width minus 20, so 1009 gives 329. The name is
                // stored as both ListItem and ItemText, and it is the only key used later for
                // lookup, deletion and removal.
                RemovableListItem newItem = new RemovableListItem()
                {
                    Width = (this.devicesFlow.Width - 20) / 3,
                    ListItem = name, 
                    ItemText = name,
                };
                newItem.OnDeleteItem += Item_OnDeleteItem;
                newItem.OnItemClicked += Item_OnItemClicked;

                newItem.MouseEnter += Item_MouseEnter;
                newItem.MouseMove += Item_Move;
                newItem.MouseLeave += Item_MouseLeave;
                this.devicesFlow.Controls.Add(newItem);
            }

        }

        /// <summary>
        /// Linear scan by ItemText. Children that are not RemovableListItem are ignored.
        /// </summary>
        private bool DeviceExists(string name)
        {
            foreach (var item in this.devicesFlow.Controls)
            {
                RemovableListItem f = item as RemovableListItem;
                if (f != null && f.ItemText == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Set on enter and cleared on leave; the timer shows the callout only while this is true.
        /// </summary>
        bool _mouseInside = false;

        private void Item_MouseLeave(object sender, EventArgs e)
        {
            _mouseInside = false;

            _helpCallout.Hide();
        }

        private void Item_Move(object sender, MouseEventArgs e)
        {
            // Restarting on every move means the tick arrives only after the pointer has rested
            // for a full interval, which the designer leaves at its default.
            helpTimer.Stop();
            helpTimer.Start();

            // Converts the pointer's X and a Y that sits the callout's height plus 2 pixels above
            // the item's top into screen coordinates. Y is fixed for a given item, so any
            // horizontal move hides the callout until the next tick.
            Point newMouseAbsolutePos = ((Control)sender).PointToScreen(new Point(e.X, -2 - _helpCallout.Height));

            if (newMouseAbsolutePos.X != _mouseAbsolutePos.X)
            {
                _helpCallout.Hide();
            }

            _mouseAbsolutePos = newMouseAbsolutePos;
        }
        Point _mouseAbsolutePos = new Point(0, 0);
        string _helpText = "";

        private void Item_MouseEnter(object sender, EventArgs e)
        {
            _mouseInside = true;
            // The starting position uses this control's width as the X offset. The first mouse
            // move replaces it.
            _mouseAbsolutePos = ((Control)sender).PointToScreen(new Point(this.Width, -2 - _helpCallout.Height));
            _helpCallout.Location = _mouseAbsolutePos;

            string name = (string)((RemovableListItem)sender).ListItem;
            try
            {
                // First throws when no known device has this name, as for a device that exists
                // only in the library. The catch then builds text with the name alone.
                KnownDevice d = Common.KnownDevices.Where(x => x.Name == name).First();
                _helpText = "Name: " + d.Name + "\r\nDevice id: " + d.UniqueId;
            }
            catch
            {
                _helpText = "Name: " + name;
            }
        }

        private void Item_OnItemClicked(object item, int count)
        {

        }

        /// <summary>
        /// Any exception outside the inner try blocks, such as one from the dialogs, ends the
        /// handler without a message.
        /// </summary>
        private async void Item_OnDeleteItem(object item)
        {
            try
            {
                var name = (string)item;

                SEdialog se = new SEdialog();
                se.Title = "Remove device " + name + "?";
                se.Message = "This will remove the device from the software. Proceed?";

                // Cancelling this first question leaves everything unchanged.
                if (se.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The work runs on a worker thread. The await resumes on the UI thread, so
                        // the later dialogs and list changes run there.
                        await Task.Run(() =>
                        {
                            ProgressIndicator.DescribeAction("Deleting device...");
                            ProgressIndicator.HandleProgress(20);

                            // When logged in, the name is deleted for the site through the web
                            // service and the local lists are reloaded further down. Otherwise
                            // every known device with this name is removed, iterating a ToList
                            // copy because removal may change KnownDevices.
                            if (Common.NoiseWebService.IsLoggedIn())
                            {
                                Common.NoiseWebService.DeleteMeasLocationName(Model.NoiseWebService.Login.SiteId, name);
                            }
                            else
                            {
                                var list = Common.KnownDevices.Where(x => x.Name == name).ToList();
                                foreach (var d in list)
                                {
                                    Common.RemoveKnownDevice(d.UniqueId);
                                }
                            


                            }

                            ProgressIndicator.HandleProgress(100);
                        });                   
                    }
                    catch (Exception er)
                    {
                        // A failure is reported, but the flow still goes on to the measurements
                        // question.
                        MessageBox.Show(er.ToString(), "Failed");
                    }

                    // The same dialog instance is reused with new text.
                    se.Title = "Remove measurements also?";
                    se.Message = "Remove all measurements from library associated with this device?";

                    if (se.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            await Task.Run(() =>
                            {
                                ProgressIndicator.HandleProgress(50);
                                ProgressIndicator.DescribeAction("Deleting measurements...");

                                // Measurements are removed only when not logged in, for library
                                // devices with this name whose UniqueId parses as an int. For
                                // example, "17" calls RemoveDevice(name, 17), while "A1" is
                                // skipped.
                                if (!Common.NoiseWebService.IsLoggedIn())
                                {
                                    var list = Library.LibraryDevices.Where(x => x.Name == name).ToList();

                                    foreach (var d in list)
                                    {
                                        int did;
                                        if (int.TryParse(d.UniqueId, out did))
                                        {
                                            Common.MeasurementDatabase.RemoveDevice(name, did);
                                        }
                                    }
                                }


                            });
                        }
                        catch (Exception er)
                        {
                            ProgressIndicator.HandleError(er.Message);
                        }
                    }

                    // Runs whether or not the second question was accepted. The library devices
                    // are reloaded before the known devices, and then DeviceAdded is called.
                    if (Common.NoiseWebService.IsLoggedIn())
                    {
                        await Task.Run(() =>
                        {
                            ProgressIndicator.DescribeAction("Refreshing device list from cloud...");
                            Library.LoadLibraryDevices();
                            Common.LoadKnownDevices();

                            Library.DeviceAdded();
                        });
                    }

                    // The item is dropped by name explicitly, whatever the refresh or the events
                    // have already done.
                    RemoveFromList(name);
                    ProgressIndicator.HandleProgress(100);
                }
            }
            catch { }
        }


        /// <summary>
        /// Matches are collected first and removed afterwards, because removing from Controls while
        /// enumerating it would shift the remaining children.
        /// </summary>
        private void RemoveFromList(string name)
        {
            List<Control> list = new List<Control>();
            foreach (var item in devicesFlow.Controls)
            {
                RemovableListItem f = item as RemovableListItem;
                if (f != null && f.ItemText == name)
                {
                    list.Add((Control)item);
                }
            }

            foreach (Control item in list)
            {
               devicesFlow.Controls.Remove(item);
            }
        }

        /// <summary>
        /// A full rebuild is done because the update may have changed the name that items are keyed
        /// on.
        /// </summary>
        private void Common_OnKnownDeviceUpdated(KnownDevice newDev)
        {
            if (InvokeRequired)
            {
                Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceUpdated), newDev);
                return;
            }
            ClearDevices();
            PopulateDevicesList();
        }

        private void Common_OnKnownDeviceRemoved(KnownDevice newDev)
        {
            if (InvokeRequired)
            {
                Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceRemoved), newDev);
                return;
            }
            
            devicesFlow.Controls.RemoveByKey(newDev.Name);
        }

        private void Common_OnKnownDeviceAdded(KnownDevice newDev)
        {
            if (InvokeRequired)
            {
                Invoke(new Common.KnownDeviceEvent(Common_OnKnownDeviceAdded), newDev);
                return;
            }

            // AddDevice ignores the call if an item with this name is already shown.
            AddDevice(newDev.Name);

        }

        private void HelpTimer_Tick(object sender, EventArgs e)
        {
            // Shows the callout at the last recorded pointer position, then stops the timer so it
            // shows only once until the next move.
            if (_mouseInside && _helpText != "")
            {
                _helpCallout.SetText(_helpText);

                _helpCallout.BringToFront();
                _helpCallout.Show();
                _helpCallout.Location = _mouseAbsolutePos;

                helpTimer.Stop();
            }
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            ImportDevicesDialog dialog = new ImportDevicesDialog();
            dialog.SetExportDialog();
            // The dialog lists every device in export mode, and only the devices the user selects
            // are saved.
            dialog.LoadAllDevices();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                SaveFileDialog save = new SaveFileDialog();

                DateTime now = DateTime.Now;
                // Month and day are not zero-padded, so month 3 appears as "-3-".
                save.FileName = "AlnoTor3 device list - " + now.Year.ToString() + "-" + now.Month.ToString() + "-" + now.Day.ToString() + ".se3";

                if (save.ShowDialog() == DialogResult.OK)
                {
                    ProgressIndicator.DescribeAction("Exporting device list to " + Path.GetFileName(save.FileName));
                    ProgressIndicator.HandleProgress(10);

                    try
                    {
                        Common.SaveDeviceList(save.FileName, dialog.GetSelectedDevices());
                        ProgressIndicator.HandleProgress(100);                     
                    }
                    catch (Exception er)
                    {
                        // Errors go to the progress indicator rather than to a message box.
                        ProgressIndicator.HandleError(er.Message);
                    }
                }
            }
           
        }

        private void BtnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "SE3 device list files (*.se3)|*.se3|All files (*.*)|*.*";
            if (open.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    ImportDevicesDialog dialog = new ImportDevicesDialog();
                    dialog.LoadDeviceList(open.FileName);

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        foreach (KnownDevice d in dialog.GetSelectedDevices())
                        {
                            // Each selected device is added to the known list, which may raise
                            // OnKnownDeviceAdded.
                            Common.AddKnownDevice(d);
                        }

                        // The task is not awaited, so the handler returns at once and the UI stays
                        // live during the 2.5 second pause before the restart. The restart runs on
                        // the UI thread, so the new program is started before this one's message
                        // loop ends and the process exits.
                        Task.Run(async () =>
                        {
                            ProgressIndicator.DescribeAction("Device list imported. Restarting program...");
                            ProgressIndicator.HandleProgress(100);

                            await Task.Delay(2500);
                            Invoke(new Action(Application.Restart));
                        });
                    }

                }
                catch (Exception er)
                {
                    ProgressIndicator.HandleError(er.Message);
                }
            }
        }
    }
}
