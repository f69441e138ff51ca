/*
 * Converts the XML data kept under the attachment folder into database rows: tab definitions, the
 * document list of each patient and custom forms. Progress shows in two labels and two progress
 * bars while the work runs. Loading waits for the first Application.Idle, sets up logging from
 * station.ini and then queues ConvertXml on a thread pool thread. ConvertXml either moves
 * backed-up XML files back (when the second argument is "/U") or runs tabs, documents, custom
 * forms and a post-conversion check in that order. It then writes "0" or "1" to the
 * DocumentConversion ini entry and closes the form. Each patient XML file is moved into the XML
 * Backup folder after it is read, so a later run finds nothing to read again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using AMS.Profile;

using Pelnomex.Utils.FileClasses;
using Pelnomex.Utils.LogClasses;
using Pelnomex.Data;

namespace Conversion
{
    public partial class ConvertForm : Form
    {
        /// <summary>
        /// Created in OnLoaded; the logging in this form goes through the static Log members
        /// instead.
        /// </summary>
        private Log mylog;
        /// <summary>
        /// Set by the constructor when the second command-line argument is "/U" in any letter case;
        /// it makes ConvertXml restore the backups instead of converting.
        /// </summary>
        private bool revertXMLBackup;

        /// <summary>
        /// Hooking Application.Idle lets the form appear before any work starts, because the
        /// handler runs only once the message loop has nothing pending.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Do the work in OnLoaded after the main Load finished.
            Application.Idle += OnLoaded;
        }

        void OnLoaded(object sender, EventArgs args)
        {
            // Unregister the Idle handler as it will only be needed once.
            Application.Idle -= OnLoaded;
            mylog = new Log();

            ErrorLog.AppTitle = "Document Manager Conversion";
            // PowerptxDir is the first command-line argument, or "" when none was given; in that
            // case Path.Combine yields a bare "station.ini" resolved against the current
            // directory.
            string client_dbpath = INIFunctions.ReadIniEntry(Path.Combine(PowerptxDir, "station.ini"), "STATIONINFO", "DBDirectory");
            Log.UseSensibleDefaults("DMCONVERT", client_dbpath, Eloglevel.Information);
            // The backup folder sits inside the attachment folder; UndoXMLBackup reads from it and
            // ConvertPatDocs moves files into it.
            XMLBackupPath = Path.Combine(INIInfoClass.Instance.AttachmentPath, "XML Backup");
            // Without an attachment folder there is nothing to convert, so the form closes without
            // queuing any work or touching the ini entry.
            if (Directory.Exists(INIInfoClass.Instance.AttachmentPath))
            {
                // Running on a pool thread keeps the form repainting while the conversion runs;
                // ConvertXml ignores its state argument.
                ThreadPool.QueueUserWorkItem((state) => ConvertXml(null));
            }
            else
            {
                Log.LogThis("Document Manager appears to not been used. No data was found to convert. DMConvert exiting.", Eloglevel.Information);
                Close();
            }
        }
        #region Windows Designer Generated Code
        private IContainer components = null;
        private GroupBox groupBox1;
        private Label lblLogPath;
        private ProgressBar pbFile;
        private ProgressBar pbEntry;
        private Label label4;
        private Label label3;
        private Label lblEntry;
        private Label lblPatient;

        /// <summary>
        /// Filled in by OnLoaded; ConvertXml creates the folder if it is missing.
        /// </summary>
        private string XMLBackupPath = "";

        private string PowerptxDir = "";
        /// <summary>
        /// Zero arguments leave the defaults, one sets PowerptxDir, and two set PowerptxDir and
        /// check the flag; three or more match neither branch and leave the defaults. For example,
        /// {"C:\P", "/u"} gives PowerptxDir "C:\P" and restore mode, because of ToUpper.
        /// </summary>
        public ConvertForm(string[] args)
        {
            InitializeComponent();
            // Lets the worker thread set control properties directly, as ConvertXml and
            // ConvertCustomForms do with lblPatient.Text.
            CheckForIllegalCrossThreadCalls = false;
            try
            {
                if (args.Length > 0)
                {
                    if (args.Length == 1)
                    {
                        PowerptxDir = args[0];
                    }
                    if (args.Length == 2)
                    {
                        PowerptxDir = args[0];
                        if (args[1].ToUpper() == "/U")
                            this.revertXMLBackup = true;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.ToString());
            }
        }

        /// <summary>
        /// Puts each backed-up file back in the patient folder named by its file stem. For example,
        /// "XML Backup\1234.xml" goes to "&lt;AttachmentPath&gt;\1234\1234.xml". File.Move throws
        /// if that folder is missing or the target already exists, and that ends the loop; the
        /// caller logs the error.
        /// </summary>
        private void UndoXMLBackup()
        {
            // Strip XML.Backup to retrieve file name
            string[] files = Directory.GetFiles(XMLBackupPath);
            string FileName, newPath;
            // Files move in the order GetFiles returns them, so after an exception the earlier
            // moves stay done and the later files remain in the backup folder.
            foreach (string file in files)
            {
                FileName = Path.GetFileNameWithoutExtension(file);
                newPath = Path.Combine(Pelnomex.Data.INIInfoClass.Instance.AttachmentPath, FileName, Path.GetFileName(file));
                File.Move(file, newPath);
            }
        }

        /// <summary>
        /// Runs the action on the control's thread and waits for it.
        /// </summary>
        private void InvokeControlAction<T>(T control, Action<T> action) where T : Control
        {
            // Called from the pool thread, InvokeRequired is true; Invoke blocks until the UI
            // thread has run the action, so the screen follows the work step by step.
            if (control.InvokeRequired)
                control.Invoke(action, control);
            else
                action(control);
        }

        /// <summary>
        /// The stopwatch covers only the conversion path, because restore mode returns before it is
        /// stopped or logged.
        /// </summary>
        public void ConvertXml(object state) // Thread start routine
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            InvokeControlAction<Label>(lblLogPath, label =>
            {
                label.Text = string.Format("Log File: {0}", Log.LogPath);
            });
            
            // The folder is created up front, so both restore mode and the MoveTo calls in
            // ConvertPatDocs have a place to use.
            if (!Directory.Exists(XMLBackupPath))
            {
                Directory.CreateDirectory(XMLBackupPath);
            }

            // Restore mode skips all conversion, leaves the DocumentConversion ini entry
            // untouched, and closes the form even when the restore failed.
            if (revertXMLBackup)
            {
                try
                {
                    UndoXMLBackup();
                }
                catch (Exception exc)
                {
                    Log.LogThis(exc.ToString(), Eloglevel.Error);
                }
                this.Close();
                return;
            }

            // The steps run in order, and an exception escaping any one of them skips the ones
            // after it and takes the catch branch.
            try
            {
                // Tabs go in first, each carrying its old id in OrigTabId, before ConvertPatDocs
                // maps each document's old TabId through TabDataClass.Instance.GetNewId.
                ConvertTabs();
                ConvertPatDocs();
                ConvertCustomForms();
                PostConversionCheck();
                lblPatient.Text = "Conversion Complete";
                // The success path writes "0" and the catch branch writes "1" to the same entry,
                // so the entry records how the last run ended.
                INIFunctions.WriteIniEntry(Pelnomex.Data.INIInfoClass.Instance.WindentInipath, "System", "DocumentConversion", "0");
            }
            catch (Exception exc)
            {
                INIFunctions.WriteIniEntry(Pelnomex.Data.INIInfoClass.Instance.WindentInipath, "System", "DocumentConversion", "1");

                Log.LogThis(exc.ToString(), Eloglevel.Error);
            }
            // The timing and the final "complete" line are logged whether or not a step failed.
            stopWatch.Stop();
            Log.LogThis("Ellasped time: " + stopWatch.Elapsed.ToString(), Eloglevel.Information);
            Log.LogThis("Document conversion complete!", Eloglevel.Information);
            Close();
        }

        public void ConvertTabs()
        {
            InvokeControlAction<Label>(lblPatient, label =>
            {
                label.Text = "Converting Tabs.xml";
            });

            Log.LogHeader("Converting Tabs", Elogheaderlevel.Startup);

            // The SQL helper is set up before GetNextIndex, Exists and AddTabEntry are used below.
            TabDataClass.Instance.InitSqlClass();

            Xml xTabs = null;
            DataSet ds = null;
            xTabs = new AMS.Profile.Xml();
            xTabs.RootName = "Tabs";
            xTabs.Name = Path.Combine(Pelnomex.Data.INIInfoClass.Instance.AttachmentPath, "Tabs.xml");
            try
            {
                // A read failure is logged and leaves ds null, so the method then logs "No Tabs
                // found" and returns without throwing.
                ds = xTabs.GetDataSet();
            }
            catch (Exception exc)
            {
                Log.LogThis(exc.ToString(), Eloglevel.Error);
            }
            // pbFile shows two steps here: 1 after reading the file, and 2 once every row is done.
            InvokeControlAction<ProgressBar>(pbFile, prg =>
            {
                prg.Maximum = 2;
                prg.Value = 1;
            });
            if (ds != null)
            {
            // Every row of every table becomes one TabClass whose starting Name is the table name.
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                    foreach (DataRow dr in ds.Tables[i].Rows)
                    {
                        TabClass tc = new TabClass();
                        tc.Name = ds.Tables[i].TableName;
                        tc.DisplayName = dr["DisplayName"].ToString();
                        // Boolean.Parse accepts only "True"/"False" text in any letter case;
                        // anything else throws, and nothing here catches it, so ConvertXml's catch
                        // ends the whole run.
                        tc.IsProtected = Boolean.Parse(dr["IsProtected"].ToString());
                        tc.Description = dr["Description"].ToString();
                        // GetNextIndex is called before the existence check, so it runs for every
                        // row, including tabs that are then skipped.
                        tc.TabIndex = TabDataClass.Instance.GetNextIndex();
                        tc.OrigTabId = dr["TabId"].ToString();
                        // TabPelnomex must be computed from the original table name before Name is
                        // overwritten below. Only a table named "DefaultTab" gets "1".
                        tc.TabPelnomex = (tc.Name == "DefaultTab") ? "1" : "0";
                        // have to force a new name as we can't have a tab name that is the same as the id.
                        tc.Name = tc.DisplayName;
                        // Tabs are matched by name, so a second row with the same DisplayName is
                        // only logged as existing. Doubling quotes keeps a name inside the SQL
                        // literal, for example Bob's becomes 'Bob''s'.
                        if (!TabDataClass.Instance.Exists("select 1 from dmtab where dtab_name = '" + tc.Name.Replace("'", "''") + "'"))
                        {
                            TabDataClass.Instance.AddTabEntry(ref tc);
                            Log.LogThis(string.Format("Converted: {0}({1})", tc.DisplayName, tc.Name), Eloglevel.Information);
                        }
                        else
                        {
                            Log.LogThis(string.Format("Tab exists: {0}({1})", tc.DisplayName, tc.Name), Eloglevel.Information);
                        }

                        // The lambda captures tc; since Invoke waits, the label shows this row's
                        // name before the next row starts.
                        InvokeControlAction<Label>(lblEntry, label =>
                        {
                            label.Text = tc.DisplayName;
                        });
                    }
                }
                // Both bars are set full once all rows are handled.
                InvokeControlAction<ProgressBar>(pbFile, prg =>
                {
                    prg.Maximum = 2;
                    prg.Value = 2;
                });
                InvokeControlAction<ProgressBar>(pbEntry, prg =>
                {
                    prg.Maximum = 1;
                    prg.Value = 1;
                });
            }
            else
            {
                Log.LogThis("No Tabs found to convert!", Eloglevel.Information);
            }
        }

        public void ConvertPatDocs()
        {
            string[] subdirectoryEntries;
            // dircounter counts the patient folders handled, for pbFile; rowcounter counts the
            // rows of the current table, for pbEntry.
            int dircounter = 0, rowcounter = 0;

            InvokeControlAction<Label>(lblPatient, label =>
            {
                label.Text = "Converting Documents";
            });
            
            Log.LogHeader("Converting Documents", Elogheaderlevel.Startup);

            // Becomes true once any folder held a patient XML file; if it is still false at the
            // end, the "No Documents" line is logged, which also happens a second time when there
            // are no folders at all.
            bool first = false;
            DocumentDataClass.Instance.InitSqlClass();
            // Each subfolder of the attachment folder is taken as a patient folder named by the
            // patient id.
            subdirectoryEntries = Directory.GetDirectories(Pelnomex.Data.INIInfoClass.Instance.AttachmentPath);
            if (subdirectoryEntries.Length == 0)
            {
                Log.LogThis("No Documents found to convert!", Eloglevel.Information);
            }
            foreach (string subdirectory in subdirectoryEntries)
            {
                string patId = Path.GetFileName(subdirectory);
                // For example, "<AttachmentPath>\1234" gives patId "1234" and the file
                // "<AttachmentPath>\1234\1234.xml".
                string filename = Path.Combine(subdirectory, string.Format("{0}.xml", patId));
                // Folders without their own XML file are skipped here and are left for
                // PostConversionCheck to pick up.
                if (File.Exists(filename) && subdirectory != "XML Backup")
                {
                    first = true;
                    FileInfo newfile = new FileInfo(filename);
                    
                    // Read V6 File for this patient
                    if (newfile.Name != "Custom Forms.xml")
                    {
                        Xml xPatientDoc = null;
                        DataSet ds = null;
                        xPatientDoc = new Xml();
                        xPatientDoc.RootName = subdirectory;
                        xPatientDoc.Name = newfile.FullName;
                        try
                        {
                            // If GetDataSet throws, the assignment never completes, so ds stays
                            // null under either catch.
                            ds = xPatientDoc.GetDataSet();
                        }
                        catch (PelnomexExceptionex x)
                        {
                            Log.LogThis(x.Source, Eloglevel.Error);
                            Log.LogThis(x.Message, Eloglevel.Error);
                            Log.LogThis(x.StackTrace, Eloglevel.Error);
                        }
                        catch (Exception exc)
                        {
                            Log.LogThis(exc.ToString(), Eloglevel.Error);
                            ds = null;
                        }

                        if (ds != null)
                        {
                            for (int i = 0; i < ds.Tables.Count; i++)
                            {
                                rowcounter = 0;
                                foreach (DataRow dr in ds.Tables[i].Rows)
                                {
                                    var dc = new DocumentClass();
                                    dc.PatId = patId;
                                    // An exception from one row, such as a missing Name column or
                                    // a database error, is logged, and the loop goes on with the
                                    // next row.
                                    try
                                    {
                                        dc.Name = dr["Name"].ToString();
                                        try
                                        {
                                            // The document falls back to tab 1 when the lookup
                                            // returns 0 or throws, for example when the row has no
                                            // TabId column.
                                            dc.TabId = TabDataClass.Instance.GetNewId(dr["TabId"].ToString());
                                            if (dc.TabId == 0)
                                            {
                                                dc.TabId = 1;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            dc.TabId = 1;
                                        }
                                        // A missing column makes the DataRow indexer throw, so
                                        // each optional field gets its own fallback: the current
                                        // time in the current culture's format, an empty
                                        // description, or a fixed user name.
                                        try
                                        {
                                            dc.LastModified = dr["LastModified"].ToString();
                                        }
                                        catch (Exception)
                                        {
                                            dc.LastModified = DateTime.Now.ToString();
                                        }
                                        try
                                        {
                                            dc.DateAdded = dr["DateAdded"].ToString();
                                        }
                                        catch (Exception)
                                        {
                                            dc.DateAdded = DateTime.Now.ToString();
                                        }
                                        try
                                        {
                                            dc.Description = dr["Description"].ToString();
                                        }
                                        catch (Exception)
                                        {
                                            dc.Description = "";
                                        }
                                        try
                                        {
                                            dc.User = dr["User"].ToString();
                                        }
                                        catch (Exception)
                                        {
                                            dc.User = "Pelnomex";
                                        }
                                        // Documents are matched by name and patient, so a rerun or
                                        // a duplicate row adds no second database row and is
                                        // logged as a warning.
                                        if (!DocumentDataClass.Instance.Exists("select 1 from dmdoc where ddoc_name = '" + dc.Name.Replace("'", "''") + "' and ddoc_patid = '" + dc.PatId.Replace("'", "''") + "'"))
                                        {
                                            DocumentDataClass.Instance.AddDocument(ref dc);
                                            Log.LogThis(string.Format("Patient: {0} Document: {1}", dc.PatId, dc.Name), Eloglevel.Information);
                                        }
                                        else
                                        {
                                            Log.LogThis(string.Format("Patient: {0} Document Exists: {1}", dc.PatId, dc.Name), Eloglevel.Warning);
                                        }

                                        InvokeControlAction<Label>(lblEntry, label =>
                                        {
                                            label.Text = string.Format("Patient ID: {0} - {1}", dc.PatId, dc.Name);
                                        });
                                    }
                                    catch (Exception exc)
                                    {
                                        Log.LogThis("Could not read the " + filename + " file.", Eloglevel.Error);
                                        Log.LogThis(exc.ToString(), Eloglevel.Error);
                                    }

                                    // pbEntry advances once per row, even when the row failed. For
                                    // 3 rows it shows 1/3, 2/3 and 3/3.
                                    InvokeControlAction<ProgressBar>(pbEntry, prg =>
                                    {
                                        prg.Maximum = ds.Tables[i].Rows.Count;
                                        prg.Value = ++rowcounter;
                                    });
                                }
                            }
                        }
                        else
                        {
                            // GetDataSet returned null, so the folder contents are only counted
                            // and logged; nothing is added or moved apart from the XML file below.
                            var fileCount = Directory.GetFiles(subdirectory).Length;

                            if (fileCount > 0)
                            {
                                // found folder but no xml file and we found files so we need to decide what to do here.
                                // for now inform and leave as is so a patid folder won't get moved into the xml backup.
                                Log.LogThis(string.Format("{0} - No xml file found but there appears to be {1} documents!! No action taken.", subdirectory, fileCount), Eloglevel.Warning);
                            }
                            else
                            {
                                // no docs or xml file found
                                Log.LogThis(string.Format("{0} - No Documents found to convert!", subdirectory), Eloglevel.Warning);
                            }
                        }

                        // Advanced only for folders that held a patient XML file. For example, 10
                        // folders with 7 XML files leave the bar at 7 of 10.
                        InvokeControlAction<ProgressBar>(pbFile, prg =>
                        {
                            prg.Maximum = subdirectoryEntries.Length;
                            prg.Value = ++dircounter;
                        });

                        // Even if we successfully got the data we move the file so as to not overwrite the next time we open it.
                        if (File.Exists(Path.Combine(XMLBackupPath, newfile.Name)))
                        {
                            File.Delete(Path.Combine(XMLBackupPath, newfile.Name));
                        }
                        // The file is moved even when reading it failed, so the next run will not
                        // read it again; restore mode can put it back.
                        newfile.MoveTo(Path.Combine(XMLBackupPath, newfile.Name));

                    }
                }
            }
            if (!first)
            {
                Log.LogThis("No Documents found to convert!", Eloglevel.Information);
            }
        }

        public void ConvertCustomForms()
        {
            // Set directly from the worker thread; this relies on the cross-thread check that the
            // constructor turned off.
            lblPatient.Text = "Converting CustomForms.xml";
            Log.LogHeader("Converting Custom Forms", Elogheaderlevel.Startup);

            // The SQL helper is set up before Exists and AddCustomForm are used.
            CustomFormDataClass.Instance.InitSqlClass();

            Xml xCustomForms = null;
            DataSet ds = null;
            xCustomForms = new Xml();
            xCustomForms.RootName = "Forms";
            // The forms file comes from CustomFormsPath, not the attachment folder.
            xCustomForms.Name = Path.Combine(Pelnomex.Data.INIInfoClass.Instance.CustomFormsPath, "Forms.xml");
            try
            {
                ds = xCustomForms.GetDataSet();
            }
            catch (Exception exc)
            {
                Log.LogThis(exc.ToString(), Eloglevel.Error);
                ds = null;
            }
            InvokeControlAction<ProgressBar>(pbFile, prg =>
            {
                prg.Maximum = 2;
                prg.Value = 1;
            });
            if (ds != null)
            {
            // Every row of every table becomes one form named by its FileName column. There is no
            // per-row catch, so a missing column ends the whole run through ConvertXml's catch,
            // before PostConversionCheck.
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                foreach (DataRow dr in ds.Tables[i].Rows)
                    {
                        CustomFormClass fc = new CustomFormClass();
                        fc.Name = dr["FileName"].ToString();
                        fc.LastModified = dr["LastModified"].ToString();
                        fc.DateAdded = dr["DateAdded"].ToString();
                        fc.Description = dr["Description"].ToString();
                        // Converted forms are never marked to be copied to all patients.
                        fc.CopyToAllPatients = false;
                        // Forms are matched by name only, so a form that is already present is
                        // logged and skipped.
                        if (!CustomFormDataClass.Instance.Exists("select 1 from dmform where dfrm_name = '" + fc.Name.Replace("'", "''") + "'"))
                        {
                            CustomFormDataClass.Instance.AddCustomForm(fc);
                            Log.LogThis(string.Format("Converted Form: {0}", fc.Name), Eloglevel.Information);
                        }
                        else
                        {
                            Log.LogThis(string.Format("Form exists: {0}", fc.Name), Eloglevel.Information);
                        }

                        InvokeControlAction<Label>(lblEntry, label =>
                        {
                            label.Text = fc.Name;
                        });
                        // This bar tracks tables, not rows, and uses the zero-based index i. With
                        // 2 tables it shows 0/2 during the first table and 1/2 during the second,
                        // until it is set full below.
                        InvokeControlAction<ProgressBar>(pbEntry, prg =>
                        {
                            prg.Maximum = ds.Tables.Count;
                            prg.Value = i;
                        });
                    }
                }
                // Both bars are set full after all tables are handled.
                InvokeControlAction<ProgressBar>(pbFile, prg =>
                {
                    prg.Maximum = 1;
                    prg.Value = 1;
                });
                InvokeControlAction<ProgressBar>(pbEntry, prg =>
                {
                    prg.Maximum = 1;
                    prg.Value = 1;
                });
            }
            else
            {
                Log.LogThis("No Forms found to convert!", Eloglevel.Information);
            }
        }
        
        /// <summary>
        /// This shouldn't find anything but it is possible for weirdness to make it though.
        /// We search all files that aren't xml and that have directory names as patids.
        /// Totally assumes a V7 style attachment directory.
        /// </summary>
        public void PostConversionCheck()
        {
            InvokeControlAction<Label>(lblPatient, label =>
            {
                label.Text = "Post Conversion Check";
            });
            
            Log.LogHeader("Post Conversion Check", Elogheaderlevel.Startup);

            // Used only for pbFile progress.
            int dircounter = 0;
            // Runs after ConvertPatDocs has moved the patient XML files away, so the folders now
            // hold only document files, plus any XML files that were left in place.
            string[] subdirectoryEntries = Directory.GetDirectories(Pelnomex.Data.INIInfoClass.Instance.AttachmentPath);
            if (subdirectoryEntries.Length == 0)
            {
                Log.LogThis("No Documents found to convert!", Eloglevel.Information);
            }
            foreach (string subdirectory in subdirectoryEntries)
            {
                // skip the custom forms directory
                if (subdirectory.Equals(INIInfoClass.Instance.CustomFormsPath))
                {
                    continue;
                }

                string[] fileEntries = Directory.GetFiles(subdirectory);
                string patId = Path.GetFileName(subdirectory);
                foreach (string file in fileEntries)
                {
                    // The extension check is case-sensitive, so a file ending in ".XML" is treated
                    // as a document.
                    if (Path.GetExtension(file) != ".xml")
                    {
                        // Files found here get tab 1, the current time for both dates, and their
                        // own user name, so they can be told apart from rows read out of XML.
                        var dc = new DocumentClass();
                        dc.PatId = patId;
                        dc.Name = Path.GetFileName(file);
                        dc.TabId = 1;
                        dc.LastModified = DateTime.Now.ToString();
                        dc.DateAdded = DateTime.Now.ToString();
                        dc.Description = "";
                        dc.User = "PelnomexPCC";

                        // Documents already added from the XML files match on name and patient, so
                        // they are only logged as warnings; only files the XML did not list are
                        // added.
                        if (!DocumentDataClass.Instance.Exists("select 1 from dmdoc where ddoc_name = '" + dc.Name.Replace("'", "''") + "' and ddoc_patid = '" + dc.PatId.Replace("'", "''") + "'"))
                        {
                            DocumentDataClass.Instance.AddDocument(ref dc);
                            Log.LogThis(string.Format("Post Conversion Check - Patient: {0} Document: {1}", dc.PatId, dc.Name), Eloglevel.Information);
                        }
                        else
                        {
                            Log.LogThis(string.Format("Post Conversion Check - Patient: {0} Document Exists: {1}", dc.PatId, dc.Name), Eloglevel.Warning);
                        }
                    }
                }
                // The post-increment sets the value before counting up, so with 4 folders the bar
                // shows 0, 1, 2 and 3 of 4.
                if (dircounter <= subdirectoryEntries.Length)
                {
                    InvokeControlAction<ProgressBar>(pbFile, prg =>
                    {
                        prg.Maximum = subdirectoryEntries.Length;
                        prg.Value = dircounter++;
                    });
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: pbFile shows progress per file or step and pbEntry per row or
        /// table. ControlBox is false, so the form has no close button and closes only through the
        /// Close calls in code.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblLogPath = new System.Windows.Forms.Label();
            this.pbFile = new System.Windows.Forms.ProgressBar();
            this.pbEntry = new System.Windows.Forms.ProgressBar();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblEntry = new System.Windows.Forms.Label();
            this.lblPatient = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblLogPath);
            this.groupBox1.Controls.Add(this.pbFile);
            this.groupBox1.Controls.Add(this.pbEntry);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lblEntry);
            this.groupBox1.Controls.Add(this.lblPatient);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(488, 218);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Progress";
            // 
            // lblLogPath
            // 
            this.lblLogPath.AutoSize = true;
            this.lblLogPath.Location = new System.Drawing.Point(6, 192);
            this.lblLogPath.Name = "lblLogPath";
            this.lblLogPath.Size = new System.Drawing.Size(47, 13);
            this.lblLogPath.TabIndex = 6;
            this.lblLogPath.Text = "Log File:";
            // 
            // pbFile
            // 
            this.pbFile.Location = new System.Drawing.Point(71, 116);
            this.pbFile.Name = "pbFile";
            this.pbFile.Size = new System.Drawing.Size(390, 23);
            this.pbFile.TabIndex = 5;
            // 
            // pbEntry
            // 
            this.pbEntry.Location = new System.Drawing.Point(71, 155);
            this.pbEntry.Name = "pbEntry";
            this.pbEntry.Size = new System.Drawing.Size(390, 23);
            this.pbEntry.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Entry";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 116);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "File";
            // 
            // lblEntry
            // 
            this.lblEntry.AutoSize = true;
            this.lblEntry.Location = new System.Drawing.Point(21, 58);
            this.lblEntry.Name = "lblEntry";
            this.lblEntry.Size = new System.Drawing.Size(44, 13);
            this.lblEntry.TabIndex = 1;
            this.lblEntry.Text = "Ready..";
            // 
            // lblPatient
            // 
            this.lblPatient.AutoSize = true;
            this.lblPatient.Location = new System.Drawing.Point(21, 28);
            this.lblPatient.Name = "lblPatient";
            this.lblPatient.Size = new System.Drawing.Size(44, 13);
            this.lblPatient.TabIndex = 0;
            this.lblPatient.Text = "Ready..";
            // 
            // ConvertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 242);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertForm";
            this.Text = "Document Manager Conversion...";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
