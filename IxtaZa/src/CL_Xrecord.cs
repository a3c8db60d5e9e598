/*
 * Keeps small pieces of text inside the drawing. Each method stores or reads an Xrecord placed
 * directly in the database's Named Objects Dictionary under a key chosen by the caller, and every
 * value is written as a DxfCode.Text entry. The save methods either store a single string (a layer
 * name, a "Layer|ColorIndex" pair or free text) that replaces whatever the key held, or merge new
 * names into the list already stored while the user picks entities until pressing Enter. The
 * loaders read a key back as one string, as a list of strings, or as key/value pairs stored as
 * alternating entries. Most methods open and commit their own transactions; the ones that take a
 * Transaction parameter leave committing to the caller. Nothing records which layout a key was
 * written in, so a key must be read with the loader that matches the method that saved it.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using IxtaZa;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace IxtaZa
{
    /// <summary>
    /// Holds no state. Every method receives or looks up the database it works on, so nothing is
    /// kept between calls.
    /// </summary>
    public static class CL_Xrecord

    {
        #region Hàm lưu
        // Hàm để lưu Layer của đối tượng được chọn
        public static void  Save_LayerName(Database db,Editor ed, string key)
        {
            
                // Chọn đối tượng
                PromptEntityOptions promptOptions = new PromptEntityOptions("\nChọn đối tượng để lấy tên layer: ");
                // Any status other than OK, such as the user pressing Escape, ends the command
                // before a transaction is opened, so nothing is written.
                PromptEntityResult result = ed.GetEntity(promptOptions);
                if (result.Status != PromptStatus.OK) return;

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // Lấy đối tượng và layer
                    Entity ent = (Entity)tr.GetObject(result.ObjectId, OpenMode.ForRead);
                    // Only the layer name is kept. The entity is opened ForRead because nothing on
                    // it changes.
                    string layerName = ent.Layer;

                    // Mở (hoặc tạo mới) dictionary NamedObjectsDictionary
                    DBDictionary namedObjDict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);

                    Xrecord xrec;
                // For an existing key the record is reopened ForWrite and its whole Data is
                // replaced, so a list stored earlier under the same key shrinks to this single
                // name. The cast requires the entry to be an Xrecord.
                if (namedObjDict.Contains(key))
                {
                    // Nếu key đã tồn tại thì mở Xrecord và cập nhật dữ liệu
                    xrec = (Xrecord)tr.GetObject(namedObjDict.GetAt(key), OpenMode.ForWrite);
                    xrec.Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, layerName));
                }
                else
                {
                    // Tạo mới Xrecord và lưu layer
                    xrec = new Xrecord();
                    xrec.Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, layerName));
                    // SetAt makes the dictionary the owner of the new Xrecord.
                    // AddNewlyCreatedDBObject then registers it with the transaction, so it is
                    // kept on Commit and discarded if the transaction is aborted.
                    namedObjDict.SetAt(key, xrec);
                        tr.AddNewlyCreatedDBObject(xrec, true);
                    }

                    ed.WriteMessage("\nĐã lưu layer '" + layerName + "' với key '" + key + "'");
                    // Without Commit, disposing the transaction at the end of the using block
                    // would abort it and roll back the new or updated Xrecord.
                    tr.Commit();
                }
           
        }

        /// <summary>
        /// Follows the same flow as Save_LayerName, but the stored string joins the entity's layer
        /// and its ACI colour index with a pipe.
        /// </summary>
        public static void Save_LayerName_ColorIndex(Database db, Editor ed, string key)
        {

            // Chọn đối tượng
            PromptEntityOptions promptOptions = new PromptEntityOptions("\nChọn đối tượng để lấy tên layer: ");
            PromptEntityResult result = ed.GetEntity(promptOptions);
            if (result.Status != PromptStatus.OK) return;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Lấy đối tượng và layer
                Entity ent = (Entity)tr.GetObject(result.ObjectId, OpenMode.ForRead);
                // Example: an entity on layer Walls with colour index 1 gives "Walls|1", and one
                // whose colour follows its layer reports 256, giving "Walls|256". A layer from an
                // attached xref already contains a pipe, so its value holds two.
                string layerName = ent.Layer +"|"+ ent.ColorIndex.ToString();
                // Mở (hoặc tạo mới) dictionary NamedObjectsDictionary
                DBDictionary namedObjDict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);

                Xrecord xrec;
                if (namedObjDict.Contains(key))
                {
                    // Nếu key đã tồn tại thì mở Xrecord và cập nhật dữ liệu
                    xrec = (Xrecord)tr.GetObject(namedObjDict.GetAt(key), OpenMode.ForWrite);
                    xrec.Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, layerName));
                }
                else
                {
                    // Tạo mới Xrecord và lưu layer
                    xrec = new Xrecord();
                    xrec.Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, layerName));
                    namedObjDict.SetAt(key, xrec);
                    tr.AddNewlyCreatedDBObject(xrec, true);
                }

                ed.WriteMessage("\nĐã lưu layer '" + layerName + "' với key '" + key + "'");
                tr.Commit();
            }

        }

        /// <summary>
        /// Returns the single value written by Save_LayerName, Save_LayerName_ColorIndex or
        /// Save_Text_WithKey. The key is looked up only at the top level of the Named Objects
        /// Dictionary.
        /// </summary>
        public static string LoadStringWithKey( string key)
        {
            // Works on whichever drawing is active at call time rather than on a passed-in
            // database, so the target document must be the active one.
            Autodesk.AutoCAD.ApplicationServices.Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary namedObjDict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                if (namedObjDict.Contains(key))
                {
                    Xrecord xrec = (Xrecord)tr.GetObject(namedObjDict.GetAt(key), OpenMode.ForRead);
                    TypedValue[] values = xrec.Data.AsArray();
                    // Only the first entry is returned, so for a list written by the SaveList
                    // methods this gives the first name alone, and "as string" yields null if that
                    // entry is not text. Returning here disposes the transaction without Commit,
                    // which aborts it; nothing was changed, so nothing is lost.
                    return values[0].Value as string;
                }
                // A missing key gives null, not an empty string, so callers must check for null.
                return null;
            }
        }
        // Hàm để lưu các Layer từ các đối tượng được chọn vào một danh sách
        public static void SaveList_LayersName_ChonTuBanVe(Database db, Editor ed, string key)
        {
            // Runs in three stages: one transaction to load the stored list, one short transaction
            // for each picked entity, then a final write. Because the prompt loop sits between
            // transactions, no write transaction stays open while the user is picking.
            try
            {
                // Holds the stored names first, then the newly picked ones in pick order. The
                // whole list is written back at the end.
                List<string> layerList = new List<string>();

                // Đọc danh sách cũ (nếu có)
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    DBDictionary namedObjDict = (DBDictionary)tr.GetObject(
                        db.NamedObjectsDictionaryId,
                        OpenMode.ForRead);

                    if (namedObjDict.Contains(key))
                    {
                        ObjectId id = namedObjDict.GetAt(key);

                        // A dictionary entry can point at an erased or invalid object. Such an
                        // entry is treated as an empty list rather than an error.
                        if (!id.IsErased && id.IsValid)
                        {
                            try
                            {
                                // The "as" cast turns an entry that is not an Xrecord into null
                                // instead of throwing, so such a key also reads as an empty list.
                                Xrecord xrec = tr.GetObject(id, OpenMode.ForRead, false) as Xrecord;

                                if (xrec != null)
                                {
                                    ResultBuffer rb = null;
                                    try
                                    {
                                        rb = xrec.Data;
                                    }
                                    catch
                                    {
                                        rb = null;
                                    }

                                    if (rb != null)
                                    {
                                        ResultBufferEnumerator e = rb.GetEnumerator();
                                        while (e.MoveNext())
                                        {
                                            TypedValue tv = e.Current;
                                            // Every entry becomes a string through ToString,
                                            // whatever its type code. Duplicates already in the
                                            // stored list are kept; only newly picked names are
                                            // checked against the list.
                                            layerList.Add(tv.Value.ToString());
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // ignore + continue
                            }
                        }
                    }

                    tr.Commit(); // BẮT BUỘC: đóng read-only transaction
                }

               
                // Chọn đối tượng cập nhật danh sách layer
                bool hasNewLayer = false;
                // The loop ends on any status other than OK. Both Enter and Escape stop picking,
                // and in both cases the names gathered so far are still saved below.
                while (true)
                {
                    PromptEntityOptions peo =
                        new PromptEntityOptions("\nChọn đối tượng để lấy tên layer (Enter để kết thúc): ");
                    PromptEntityResult per = ed.GetEntity(peo);

                    if (per.Status != PromptStatus.OK)
                        break;

                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        Entity ent = tr.GetObject(per.ObjectId, OpenMode.ForRead) as Entity;

                        if (ent != null)
                        {
                            string layerName = ent.Layer;

                            // The comparison is ordinal and case-sensitive. Picking a second
                            // object on a layer already in the list only prints a notice.
                            if (!layerList.Contains(layerName))
                            {
                                layerList.Add(layerName);
                                ed.WriteMessage("\nĐã thêm layer: " + layerName);
                                hasNewLayer = true; // Đánh dấu có thay đổi
                            }
                            else
                            {
                                ed.WriteMessage("\nLayer " + layerName + " đã có trong danh sách.");
                            }
                        }

                        // Ends this per-pick transaction, in which nothing was modified.
                        tr.Commit();
                    }
                }

                // Nếu người dùng không thêm layer mới VÀ danh sách ban đầu cũng trống -> Thoát luôn
                if (!hasNewLayer && layerList.Count == 0)
                    return;

                // Reached when a new name was added or the stored list was not empty, so an
                // unchanged list is still rewritten. Example: with [A, B] stored, picking objects
                // on B and then C gives [A, B, C], and all three are written.
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    DBDictionary namedObjDict = (DBDictionary)tr.GetObject(
                        db.NamedObjectsDictionaryId,
                        OpenMode.ForWrite);

                    // Tạo ResultBuffer
                    List<TypedValue> valuesList = new List<TypedValue>();
                    foreach (string layerName in layerList)
                    {
                        valuesList.Add(new TypedValue((int)DxfCode.Text, layerName));
                    }
                    // The new Xrecord always receives the buffer, but it is added to the database
                    // only when the key is new. For an existing key, only its Data is copied
                    // across.
                    Xrecord xrec = new Xrecord();
                    xrec.Data = new ResultBuffer(valuesList.ToArray());

                    if (namedObjDict.Contains(key))
                    {
                        // Nếu key đã tồn tại thì mở Xrecord và cập nhật dữ liệu
                        ObjectId id = namedObjDict.GetAt(key);
                        Xrecord existingXrec = (Xrecord)tr.GetObject(id, OpenMode.ForWrite);
                        // Assigning Data swaps the whole buffer, so the stored record ends up
                        // holding exactly layerList.
                        existingXrec.Data = xrec.Data;
                    }
                    else
                    {
                        // Tạo mới Xrecord và lưu layer
                        namedObjDict.SetAt(key, xrec);
                        tr.AddNewlyCreatedDBObject(xrec, true);
                    }

                    tr.Commit();
                    ed.WriteMessage($"\nĐã cập nhật danh sách layer vào file DWG với key: {key} ({layerList.Count} layer)");
                }
            }
            catch (System.Exception ex)
            {
                // Every exception lands here, including one thrown during the write. The using
                // blocks have already disposed any uncommitted transaction, so a failed write
                // leaves the previous list in place.
                Application.ShowAlertDialog("Lỗi trong SaveStringArrayWithKey: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Works like SaveList_LayersName_ChonTuBanVe without prompting: the name comes from the
        /// layerName argument and is merged into the stored list the same way.
        /// </summary>
        public static void SaveList_LayersName_inputString(Database db, Editor ed, string key, string layerName)
        {
            try
            {
                List<string> layerList = new List<string>();

                // Đọc danh sách cũ (nếu có)
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    DBDictionary namedObjDict = (DBDictionary)tr.GetObject(
                        db.NamedObjectsDictionaryId,
                        OpenMode.ForRead);

                    if (namedObjDict.Contains(key))
                    {
                        ObjectId id = namedObjDict.GetAt(key);

                        // Uses the same tolerant read as the interactive version. Erased, invalid,
                        // non-Xrecord or unreadable entries all leave layerList empty instead of
                        // stopping the call.
                        if (!id.IsErased && id.IsValid)
                        {
                            try
                            {
                                Xrecord xrec = tr.GetObject(id, OpenMode.ForRead, false) as Xrecord;

                                if (xrec != null)
                                {
                                    ResultBuffer rb = null;
                                    try
                                    {
                                        rb = xrec.Data;
                                    }
                                    catch
                                    {
                                        rb = null;
                                    }

                                    if (rb != null)
                                    {
                                        ResultBufferEnumerator e = rb.GetEnumerator();
                                        while (e.MoveNext())
                                        {
                                            TypedValue tv = e.Current;
                                            layerList.Add(tv.Value.ToString());
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                // ignore + continue
                            }
                        }
                    }

                    tr.Commit(); // BẮT BUỘC: đóng read-only transaction
                }

                // Xử lý dữ liệu đầu vào (Từ biến thay vì chọn đối tượng)
                if (!layerList.Contains(layerName))
                {
                    layerList.Add(layerName);
                    ed.WriteMessage("\nĐã thêm layer: " + layerName);
                }
                else
                {
                    ed.WriteMessage("\nLayer " + layerName + " đã có trong danh sách.");
                }

                // Unlike the interactive version there is no early return. The record is rewritten
                // even when the name was already present; the stored content stays the same, but
                // the dictionary is still opened for write.
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    DBDictionary namedObjDict = (DBDictionary)tr.GetObject(
                        db.NamedObjectsDictionaryId,
                        OpenMode.ForWrite);

                    // Tạo ResultBuffer
                    List<TypedValue> valuesList = new List<TypedValue>();
                    foreach (string item in layerList)
                    {
                        valuesList.Add(new TypedValue((int)DxfCode.Text, item));
                    }
                    Xrecord xrec = new Xrecord();
                    xrec.Data = new ResultBuffer(valuesList.ToArray());

                    if (namedObjDict.Contains(key))
                    {
                        // Nếu key đã tồn tại thì mở Xrecord và cập nhật dữ liệu
                        ObjectId id = namedObjDict.GetAt(key);
                        Xrecord existingXrec = (Xrecord)tr.GetObject(id, OpenMode.ForWrite);
                        existingXrec.Data = xrec.Data;
                    }
                    else
                    {
                        // Tạo mới Xrecord và lưu layer
                        namedObjDict.SetAt(key, xrec);
                        tr.AddNewlyCreatedDBObject(xrec, true);
                    }

                    tr.Commit();
                    ed.WriteMessage($"\nĐã cập nhật danh sách layer vào file DWG với key: {key} ({layerList.Count} layer)");
                }
            }
            catch (System.Exception ex)
            {
                Application.ShowAlertDialog("Lỗi trong SaveStringArrayWithKey: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        // Hàm để lưu các Layer từ các đối tượng được chọn vào một danh sách
        public static void SaveList_Layers_ColorIndex(Database db, Editor ed, string key)
        {
            // Interactive merge of "Layer|ColorIndex" strings, with Functions helpers called
            // before, during and after picking. The helpers share this method's transactions, so
            // their work commits or rolls back together with the list.
            try
            {
                List<string> layerList = new List<string>();

                // Đọc danh sách cũ (nếu có)
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // off_lineweight_all runs inside this first transaction, so the Commit below
                    // keeps whatever it changes. This transaction is therefore not limited to
                    // reading.
                    Functions.off_lineweight_all( tr, db, ed);
                    DBDictionary namedObjDict = (DBDictionary)tr.GetObject(
                        db.NamedObjectsDictionaryId,
                        OpenMode.ForRead);

                    if (namedObjDict.Contains(key))
                    {
                        ObjectId id = namedObjDict.GetAt(key);

                        if (!id.IsErased && id.IsValid)
                        {
                            try
                            {
                                Xrecord xrec = tr.GetObject(id, OpenMode.ForRead, false) as Xrecord;

                                if (xrec != null)
                                {
                                    ResultBuffer rb = null;
                                    try
                                    {
                                        rb = xrec.Data;
                                    }
                                    catch
                                    {
                                        rb = null;
                                    }

                                    if (rb != null)
                                    {
                                        ResultBufferEnumerator e = rb.GetEnumerator();
                                        while (e.MoveNext())
                                        {
                                            TypedValue tv = e.Current;
                                            layerList.Add(tv.Value.ToString());
                                        }
                                        // Runs only when a stored buffer was found. It is called
                                        // after every stored entry has been loaded and passes the
                                        // whole list with LineWeight050.
                                        Functions.Set_LineWeight_ListEnt_2(tr, db, ed, layerList, LineWeight.LineWeight050);
                                    }
                                }
                            }
                            catch
                            {
                                // ignore + continue
                            }
                        }
                    }

                    tr.Commit(); // BẮT BUỘC: đóng read-only transaction
                }

                
                // Chọn đối tượng cập nhật danh sách layer
                while (true)
                {
                    PromptEntityOptions peo =
                        new PromptEntityOptions("\nChọn đối tượng để lấy tên layer (Enter để kết thúc): ");
                    PromptEntityResult per = ed.GetEntity(peo);
                    // The transaction is opened before the status check so that the exit branch
                    // has one to pass to Set_LineWeight_ListEnt_2 with ByLayer before the loop
                    // ends.
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        if (per.Status != PromptStatus.OK)
                        {
                            // On Enter or Escape the list is passed with LineWeight.ByLayer and
                            // committed, and then picking stops. The list is still saved after the
                            // loop.
                            Functions.Set_LineWeight_ListEnt_2(tr, db, ed, layerList, LineWeight.ByLayer);
                            tr.Commit();
                            break;
                        }

                        

                            Entity ent = tr.GetObject(per.ObjectId, OpenMode.ForRead) as Entity;

                            if (ent != null)
                            {
                                // Each entry joins layer and colour index, for example "Walls|1",
                                // so two objects on the same layer with different colours add two
                                // entries.
                                string layerName = ent.Layer +"|"+ ent.ColorIndex.ToString();
                                // This call runs for every pick, including picks whose entry is
                                // already in the list.
                                Functions.Set_LineWeight_Ent(tr, db, ed, layerName, LineWeight.LineWeight050);
                                if (!layerList.Contains(layerName))
                                {
                                    layerList.Add(layerName);
                                    ed.WriteMessage("\nĐã thêm layer: " + layerName);
                                // After a new entry is added, the whole list, not only the new
                                // entry, is passed again with LineWeight050.
                                Functions.Set_LineWeight_ListEnt_2(tr, db, ed, layerList, LineWeight.LineWeight050);
                            }
                                else
                                {
                                    ed.WriteMessage("\nLayer " + layerName + " đã có trong danh sách.");
                                }
                            }

                            tr.Commit();
                        
                    }
                }

                // No early return here: an empty list is written as an empty buffer, which either
                // replaces the existing record's data or creates a new record.
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    DBDictionary namedObjDict = (DBDictionary)tr.GetObject(
                        db.NamedObjectsDictionaryId,
                        OpenMode.ForWrite);

                    // Tạo ResultBuffer
                    List<TypedValue> valuesList = new List<TypedValue>();
                    foreach (string layerName in layerList)
                    {
                        valuesList.Add(new TypedValue((int)DxfCode.Text, layerName));
                    }
                    // The same buffer serves both branches. It is assigned either to the existing
                    // record or to a newly created one.
                    ResultBuffer resultBuf = new ResultBuffer(valuesList.ToArray());

                    if (namedObjDict.Contains(key))
                    {
                        // Nếu key đã tồn tại thì mở Xrecord và cập nhật dữ liệu
                        ObjectId id = namedObjDict.GetAt(key);
                        Xrecord existingXrec = (Xrecord)tr.GetObject(id, OpenMode.ForWrite);
                        existingXrec.Data = resultBuf;
                    }
                    else
                    {
                        // Tạo mới Xrecord và lưu layer
                        Xrecord xrec = new Xrecord();
                        xrec.Data = resultBuf;
                        namedObjDict.SetAt(key, xrec);
                        tr.AddNewlyCreatedDBObject(xrec, true);
                    }
                    // off_lineweight_all runs again in the write transaction, just before Commit,
                    // so its effect and the saved list are committed together.
                    Functions.off_lineweight_all(tr, db, ed);
                    tr.Commit();
                    ed.WriteMessage($"\nĐã cập nhật danh sách layer vào file DWG với key: {key} ({layerList.Count} layer)");
                }
            }
            catch (System.Exception ex)
            {
                Application.ShowAlertDialog("Lỗi trong SaveStringArrayWithKey: " + ex.Message + "\n" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Works inside the caller's transaction and never commits or aborts it. The caller must
        /// keep tr open through the whole prompt loop, then commit it for the list and the
        /// lineweight changes to persist. Errors go to the command line rather than to a dialog.
        /// </summary>
        public static void SaveList_Layers_ColorIndex_bỏ(Database db, Editor ed, string key,Transaction tr)
        {
            try
            {
                // Runs before the dictionary is read, in the transaction the caller owns.
                Functions.off_lineweight_all(tr, db, ed);
                List<string> layerList = new List<string>();

               

                    // The dictionary is opened ForRead here and switched to write mode further
                    // down only when there is something to write.
                    DBDictionary namedObjDict = (DBDictionary)tr.GetObject(
                        db.NamedObjectsDictionaryId, OpenMode.ForRead);

                    if (namedObjDict.Contains(key))
                    {
                        ObjectId id = namedObjDict.GetAt(key);

                        if (!id.IsErased && id.IsValid)
                        {
                            Xrecord xrec = tr.GetObject(id, OpenMode.ForRead) as Xrecord;

                            if (xrec != null && xrec.Data != null)
                            {
                                // The buffer read from Data is disposed when this block ends; by
                                // then the names have already been copied out as strings.
                                using (ResultBuffer rb = xrec.Data)
                                {
                                    ResultBufferEnumerator e = rb.GetEnumerator();
                                    while (e.MoveNext())
                                    {
                                        TypedValue tv = e.Current;
                                        layerList.Add(tv.Value.ToString());
                                    }
                                }
                            // Runs only when the record had data, passing the loaded list with
                            // LineWeight050.
                            Functions.Set_LineWeight_ListEnt_2(tr, db, ed, layerList, LineWeight.LineWeight050);
                        }
                        }
                    }

                

                
                while (true)
                {
                    PromptEntityOptions peo = new PromptEntityOptions("\nChọn đối tượng để lấy tên layer (Enter để kết thúc): ");
                    PromptEntityResult per = ed.GetEntity(peo);

                // On exit the list is passed with ByLayer before saving. There is no Commit here
                // because tr belongs to the caller.
                if (per.Status != PromptStatus.OK)
                {
                    Functions.Set_LineWeight_ListEnt_2(tr, db, ed, layerList, LineWeight.ByLayer);
                    break;
                }
                // Picked entities are opened in the caller's transaction, so every object read
                // during the loop stays open in it until the caller ends it.
                Entity ent = tr.GetObject(per.ObjectId, OpenMode.ForRead) as Entity;
                    if (ent != null)
                    {
                        string layerName = ent.Layer +"|"+ ent.ColorIndex.ToString();
                        if (!layerList.Contains(layerName))
                        {
                            layerList.Add(layerName);
                            ed.WriteMessage("\nĐã thêm: " + layerName);
                        Functions.Set_LineWeight_ListEnt_2(tr, db, ed, layerList, LineWeight.LineWeight050);
                    }
                    else
                        {
                            ed.WriteMessage("\nLayer " + layerName + " đã tồn tại.");
                        }
                    }
                }

                // Ghi dữ liệu theo QUY TẮC DUY NHẤT
                if (layerList.Count > 0)
                {
                    // Mở Dictionary chế độ GHI
                    namedObjDict.UpgradeOpen();

                    // Writing is skipped entirely when the list is empty, unlike
                    // SaveList_Layers_ColorIndex. UpgradeOpen, just above, switches the dictionary
                    // that is already open to write mode.
                    List<TypedValue> valuesList = new List<TypedValue>();
                    foreach (string layerName in layerList)
                    {
                        valuesList.Add(new TypedValue((int)DxfCode.Text, layerName));
                    }

                    // Sử dụng using để chuẩn hóa (dù ResultBuffer không nhất thiết phải Dispose giống Xrecord nhưng là good practice)
                    using (ResultBuffer resultBuf = new ResultBuffer(valuesList.ToArray()))
                    {
                        if (namedObjDict.Contains(key))
                        {
                            // CÁCH 2: CẬP NHẬT
                            // Mở object ra để sửa nội dung (Không xóa đi tạo lại)
                            ObjectId id = namedObjDict.GetAt(key);
                            Xrecord existingXrec = (Xrecord)tr.GetObject(id, OpenMode.ForWrite);
                            existingXrec.Data = resultBuf;
                        }
                        else
                        {
                            // CÁCH 1: TẠO MỚI
                            Xrecord xrec = new Xrecord();
                            xrec.Data = resultBuf;
                            namedObjDict.SetAt(key, xrec);

                            // Báo cho Transaction biết có object mới để quản lý bộ nhớ
                            tr.AddNewlyCreatedDBObject(xrec, true);
                        }
                    }

                    // This message appears before anything is committed; the data persists only
                    // when the caller commits tr.
                    ed.WriteMessage($"\nĐã cập nhật xong {layerList.Count} layer.");
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are written to the command line and swallowed. The caller's
                // transaction stays open, and the caller decides whether to commit the work done
                // before the failure.
                ed.WriteMessage("\nLỗi trong hàm con: " + ex.Message);
            }
        }

        #endregion

        // Hàm để load một mảng kiểu chuỗi từ XRECORD với key

        public static List<string> LoadStringArrayWithKey(string key)
        {
            // Reads a list written by the SaveList methods from the active document. Every failure
            // path returns an empty list, never null.
            List<string> layerList = new List<string>();

            Autodesk.AutoCAD.ApplicationServices.Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary namedObjDict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);

                if (namedObjDict.Contains(key))
                {
                    
                        try
                        {
                            ObjectId id = namedObjDict.GetAt(key);

                            if (!id.IsErased && id.IsValid)
                            {
                                // This direct cast throws for an entry that is not an Xrecord; the
                                // surrounding catch turns that into an empty result.
                                Xrecord xrec = (Xrecord)tr.GetObject(id, OpenMode.ForRead, false);

                                if (xrec != null && xrec.Data != null)
                                {
                                    ResultBufferEnumerator e = xrec.Data.GetEnumerator();
                                    while (e.MoveNext())
                                    {
                                        TypedValue tv = e.Current;
                                        // Values come back through ToString, so a record written
                                        // by SaveListToXRecord is returned as a flat list that
                                        // alternates keys and values.
                                        layerList.Add(tv.Value.ToString());
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Nếu object cũ lỗi quá nặng → bỏ qua
                        }
                }

                tr.Commit();
            }

            return layerList;
        }

        // Hàm xóa Layer ra khỏi danh sách lưu trữ dựa vào tên và CẬP NHẬT LẠI(Sử dụng cách 2 "Sửa đổi trực tiếp")
        public static void RemoveLayerFromXrecordByNameWithKey(Transaction tr, Database db, Editor ed, string layerToRemove, string key)
        {
            // Runs in the caller's transaction and never commits it, so the caller must commit for
            // the removal to persist.
            try
            {
                List<string> layerList = new List<string>();
                bool found = false;

                // Đọc danh sách (Mở ForRead trước)
                DBDictionary namedObjDict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                if (namedObjDict.Contains(key))
                {
                    ObjectId id = namedObjDict.GetAt(key);
                    Xrecord xrec = (Xrecord)tr.GetObject(id, OpenMode.ForRead);
                    // A record without Data yields an empty list.
                    if (xrec.Data != null)
                    {
                        ResultBufferEnumerator e = xrec.Data.GetEnumerator();
                        while (e.MoveNext())
                        {
                            TypedValue tv = e.Current;
                            // Null values are dropped, so rewriting the record below also removes
                            // them from storage.
                            if (tv.Value != null)
                                layerList.Add(tv.Value.ToString());
                        }
                    }
                }

                // List.Remove deletes only the first match. Example: stored [A, B, A] with A
                // removed becomes [B, A].
                if (layerList.Contains(layerToRemove))
                {
                    layerList.Remove(layerToRemove);
                    found = true;
                }

                // Tạo ResultBuffer mới
                namedObjDict = (DBDictionary)tr.GetObject(
                    db.NamedObjectsDictionaryId,
                    OpenMode.ForWrite);
                // The dictionary is fetched again ForWrite through the same transaction. The
                // record is rewritten even when nothing was removed.
                List<TypedValue> valuesList = new List<TypedValue>();
                foreach (string layerName in layerList)
                {
                    valuesList.Add(new TypedValue((int)DxfCode.Text, layerName));
                }
               

                // Trực tiếp ghi đè lên key đó luôn (Cách 1 - An toàn & Nhanh)
                if (namedObjDict.Contains(key))
                {
                    ObjectId id = namedObjDict.GetAt(key);
                    Xrecord existingXrec = (Xrecord)tr.GetObject(id, OpenMode.ForWrite);
                    existingXrec.Data = new ResultBuffer(valuesList.ToArray());
                }
                else
                {
                    // Trường hợp hiếm: List còn nhưng Dictionary không thấy (do lỗi cũ), tạo mới luôn
                    Xrecord xrec = new Xrecord();
                    // Reached only when the key is absent, so layerList is empty here. Calling
                    // this method for a missing key leaves an empty record stored under that key.
                    xrec.Data = new ResultBuffer(valuesList.ToArray());
                    namedObjDict.SetAt(key, xrec);
                    tr.AddNewlyCreatedDBObject(xrec, true);
                }

                // found only records whether a match existed; the write above happens either way.
                if (found)
                    ed.WriteMessage("\nĐã xóa layer '" + layerToRemove + "' khỏi danh sách lưu trong Xrecord!");
                else
                    ed.WriteMessage("\nLayer '" + layerToRemove + "' không có trong danh sách!");
            }
            catch (System.Exception ex)
            {
                // The dialog reports the error and the exception is swallowed. The caller's
                // transaction stays open, so the caller decides whether earlier changes are
                // committed.
                Application.ShowAlertDialog("Lỗi trong RemoveLayerFromXrecordByNameWithKey: " + ex.Message + "\n" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Stores free text under the key without any prompt or message, replacing whatever layout
        /// the key held before.
        /// </summary>
        public static void Save_Text_WithKey(Database db, Editor ed, string text, string key)
        {
            // A null text is stored as an empty string, so LoadStringWithKey returns null only
            // when the key itself is missing.
            text = text ?? "";

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary namedObjDict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);

                Xrecord xrec;
                if (namedObjDict.Contains(key))
                {
                    // Nếu key đã tồn tại thì mở Xrecord và cập nhật dữ liệu
                    xrec = (Xrecord)tr.GetObject(namedObjDict.GetAt(key), OpenMode.ForWrite);
                    xrec.Data = new ResultBuffer(
                        new TypedValue((int)DxfCode.Text, text));
                }
                else
                {
                    // Tạo mới Xrecord và lưu layer
                    xrec = new Xrecord();
                    xrec.Data = new ResultBuffer(
                        new TypedValue((int)DxfCode.Text, text));

                    namedObjDict.SetAt(key, xrec);
                    tr.AddNewlyCreatedDBObject(xrec, true);
                }

                // Without Commit, the new or changed record would be rolled back when the using
                // block disposes the transaction.
                tr.Commit();
            }
        }

        #region Hàm xóa khỏi bản vẽ
        // Hàm xóa Layer ra khỏi bản vẽ theo Key
        public static void RemoveWithKey(Database db, Editor ed, string key)
        {
            // Removes the key from the Named Objects Dictionary in one transaction that commits
            // itself, whatever layout was stored under the key.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Mở NamedObjectsDictionary với quyền ForWrite để sửa
                DBDictionary namedObjDict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);

                // Kiểm tra nếu key tồn tại trong dictionary thì xóa
                if (namedObjDict.Contains(key))
                {
                    namedObjDict.Remove(key); // Xóa key khỏi dictionary
                    ed.WriteMessage("\nĐã xóa dữ liệu với key '" + key + "'");
                }
                else
                {
                    ed.WriteMessage("\nKhông tìm thấy dữ liệu với key '" + key + "'");
                }

                // Commit also runs when the key was missing; in that case it changes nothing.
                tr.Commit(); // Lưu thay đổi
            }
        }
        #endregion

        /// <summary>
        /// Stores ordered key/value pairs as one flat buffer of text entries: key, value, key,
        /// value. Example: [(A, 1), (B, 2)] is written as A, 1, B, 2, and an empty list writes an
        /// empty buffer.
        /// </summary>
        public static void SaveListToXRecord(Database db, string xrecName, List<KeyValuePair<string, string>> list)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary dict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite);

                Xrecord xrec;
                if (dict.Contains(xrecName))
                {
                    xrec = (Xrecord)tr.GetObject(dict.GetAt(xrecName), OpenMode.ForWrite);
                }
                else
                {
                    // A new record is attached to the dictionary and registered with the
                    // transaction before its Data is set. It still receives the values below
                    // because Data is assigned on the same open object before Commit.
                    xrec = new Xrecord();
                    dict.SetAt(xrecName, xrec);
                    tr.AddNewlyCreatedDBObject(xrec, true);
                }

                List<TypedValue> values = new List<TypedValue>();
                foreach (KeyValuePair<string, string> kvp in list)
                {
                    values.Add(new TypedValue((int)DxfCode.Text, kvp.Key));
                    values.Add(new TypedValue((int)DxfCode.Text, kvp.Value));
                }

                // Assigning Data replaces everything previously stored under this key, including a
                // layer list written by another method.
                xrec.Data = new ResultBuffer(values.ToArray());

                tr.Commit();
            }
        }
        /// <summary>
        /// Reverses SaveListToXRecord by walking the buffer two entries at a time.
        /// </summary>
        public static List<KeyValuePair<string, string>> ReadListFromXRecord(Database db, string xrecName)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary dict = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                // A missing key gives an empty list. Returning here disposes the transaction
                // without Commit; only a read took place, so nothing is lost.
                if (!dict.Contains(xrecName)) return result;

                Xrecord xrec = (Xrecord)tr.GetObject(dict.GetAt(xrecName), OpenMode.ForRead);
                ResultBuffer rb = xrec.Data;
                if (rb != null)
                {
                    TypedValue[] values = rb.AsArray();

                    // The bound Length - 1 keeps i + 1 in range. With 5 entries, i takes 0 and 2,
                    // giving two pairs, and the fifth entry is dropped; with 0 entries the bound
                    // is -1 and the loop does not run.
                    for (int i = 0; i < values.Length - 1; i += 2)
                    {
                        // Each entry passes through ToString, so entries that are not text still
                        // come back as strings.
                        string key = values[i].Value.ToString();
                        string value = values[i + 1].Value.ToString();
                        result.Add(new KeyValuePair<string, string>(key, value));
                    }
                }

                tr.Commit();
            }

            return result;
        }
        
    }
}
