// The calls' data: the calls themselves (their state, the state of each resource working on them,
// their works, attachments and signature), the lists the call pages pick from (opening reasons,
// elevator conditions and their reasons, work families), the NFC tags of the elevators the calls
// use, and the documents the app uploads (attachments, signatures), which repairs, visits and
// inspections reuse.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.ElevApp.Model;
using RenbeRex.ZenteniaMobile.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        public List<Call> Calls { get; set; } = new List<Call>();
        public List<VoceAperturaChiamata> OpeningReasons { get; set; } = new List<VoceAperturaChiamata>();
        public List<PlantCondition> PlantConditions { get; set; } = new List<PlantCondition>();
        public List<MotivazioneCondizioneImpianto> ConditionReasons { get; set; } = new List<MotivazioneCondizioneImpianto>();
        public List<WorkItem> WorkItems { get; set; } = new List<WorkItem>();
        public List<StoredDocument> Documents { get; set; } = new List<StoredDocument>();

        public Call CallOf(string company, int year, int number) =>
            Calls.FirstOrDefault(c => c.Year == year && c.Number == number && (string.IsNullOrEmpty(company) || Same(c.CompanyCode, company)));

        public WorkItem WorkItemOf(string family, string code) => WorkItems.FirstOrDefault(w => Same(w.Family, family) && Same(w.Code, code));

        public StoredDocument DocumentOf(string id) => Documents.FirstOrDefault(d => d.Id == id);

        /// <summary>The document once all of it has arrived, else null.</summary>
        public StoredDocument UploadedOf(string id) => DocumentOf(id) is { Complete: true } d ? d : null;

        /// <summary>Changes an attachment's note and name, and its content when data is given.</summary>
        public void Change(Attachment a, string note, string fileName, byte[] data)
        {
            a.Note = note;
            if (!string.IsNullOrEmpty(fileName)) a.FileName = fileName;
            var doc = DocumentOf(a.DocumentId);
            if (data != null && data.Length > 0 && doc != null) { doc.Data = data; doc.Length = data.Length; }
        }
    }

    public class Call
    {
        public int Year { get; set; }
        public int Number { get; set; }
        public string CompanyCode { get; set; }
        public string ElevatorCode { get; set; }
        public EnStatoChiamata State { get; set; } = EnStatoChiamata.Assegnata;
        /// <summary>The user code of the technician the call is assigned to.</summary>
        public string Assigned { get; set; }
        /// <summary>Who works or worked on it, each with the state of their own work.</summary>
        public List<CallResource> Resources { get; set; } = new List<CallResource>();
        public string Requester { get; set; }
        public string RequesterPhone { get; set; }
        public string RequesterNotes { get; set; }
        public string ReasonCode { get; set; }
        public string Reason { get; set; }
        public string Description { get; set; }
        /// <summary>What the technician added to the opening description on arrival.</summary>
        public string ArrivalDescription { get; set; }
        public string ArrivalCondition { get; set; }
        public string ArrivalConditionReason { get; set; }
        public string ArrivalConditionNotes { get; set; }
        public string ExitCondition { get; set; }
        public string ExitConditionNotes { get; set; }
        public string ClosingDescription { get; set; }
        public string SuspensionNotes { get; set; }
        public string ReturnNotes { get; set; }
        public string CreatedBy { get; set; }
        public DateTime Opened { get; set; }
        public DateTime? Accepted { get; set; }
        public DateTime? Returned { get; set; }
        public DateTime? Closed { get; set; }
        public DateTime? ReportPrinted { get; set; }
        /// <summary>The warehouse the call's materials are unloaded from, given at its close.</summary>
        public string UnloadWarehouse { get; set; }
        public string Signer { get; set; }
        public string SignatureDocumentId { get; set; }
        public List<CallWork> Works { get; set; } = new List<CallWork>();
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();
        public DateTime LastUpdate { get; set; }

        public CallResource ResourceOf(string user) => Resources.FirstOrDefault(r => Store.Same(r.User, user));
    }

    public class CallResource
    {
        public string User { get; set; }
        public EnStatoChiamataRisorsa State { get; set; }
    }

    /// <summary>A work done (or, when Suggested, suggested) on a call, keyed by its day (yyyyMMdd) and row.</summary>
    public class CallWork
    {
        public int Day { get; set; }
        public int Row { get; set; }
        public bool Suggested { get; set; }
        public string Family { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Note { get; set; }
    }

    /// <summary>A call's, visit's or inspection's attachment: the uploaded document (Store.Documents) it shows.</summary>
    public class Attachment
    {
        public string Id { get; set; }
        public string DocumentId { get; set; }
        public string FileName { get; set; }
        public string Note { get; set; }
    }

    /// <summary>An elevator's condition, offered on arrival, on leaving, or both.</summary>
    public class PlantCondition
    {
        public string Code { get; set; }
        public string Descrizione { get; set; }
        public bool Arrival { get; set; }
        public bool Exit { get; set; }
    }

    /// <summary>A work of a family; its Descrizione may hold $, ** and ?? for the values the technician fills in.</summary>
    public class WorkItem
    {
        public string Family { get; set; }
        public string Code { get; set; }
        public string Descrizione { get; set; }
        public DateTime LastUpdate { get; set; }
    }

    /// <summary>A file the app uploaded in chunks; Length is its whole size, Data what arrived so far.</summary>
    public class StoredDocument
    {
        public string Id { get; set; }
        public string FileName { get; set; }
        public int Length { get; set; }
        public byte[] Data { get; set; } = new byte[0];
        public bool Complete => Data.Length == Length;
    }
}
