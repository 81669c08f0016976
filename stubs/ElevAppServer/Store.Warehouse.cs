// The warehouse and inventory rows: the articles with their family, barcode and stock in each
// warehouse (Store.Warehouses), the causes and document types of a stock movement, the lines a
// device has read and not sent yet, the movements written from them, and the inventory counts.
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeRex.AppMag.Model;

namespace ElevAppServer
{
    public partial class Store
    {
        // From the seed.
        public List<Article> Articles { get; set; } = new List<Article>();
        public List<CausaliMagazzino> WarehouseCauses { get; set; } = new List<CausaliMagazzino>();
        public List<TipoDocumento> DocumentTypes { get; set; } = new List<TipoDocumento>();

        // What the app sent.
        public List<ArticleRead> ArticlesRead { get; set; } = new List<ArticleRead>();
        public List<StockMovement> Movements { get; set; } = new List<StockMovement>();
        public List<InventoryCount> InventoryCounts { get; set; } = new List<InventoryCount>();

        /// <summary>
        /// The article with this barcode, or whose code is this one, alone or after its family
        /// ("1001" or "PUL1001"), or with this family and code; null when none.
        /// </summary>
        public Article ArticleOf(string family, string code, string barcode = null)
        {
            if (!string.IsNullOrWhiteSpace(barcode)) return Articles.FirstOrDefault(a => Same(a.Barcode, barcode));
            if (string.IsNullOrWhiteSpace(code)) return null;
            if (!string.IsNullOrWhiteSpace(family)) return Articles.FirstOrDefault(a => Same(a.Family, family) && Same(a.Code, code));
            return Articles.FirstOrDefault(a => Same(a.Code, code) || Same(a.Family + a.Code, code));
        }

        /// <summary>The count a warehouse is at: the highest number counted there, 1 before any count.</summary>
        public int CurrentCountOf(int warehouse) =>
            InventoryCounts.Where(c => c.Warehouse == warehouse).Select(c => c.Number).DefaultIfEmpty(1).Max();
    }

    public class Article
    {
        public string Family { get; set; }
        /// <summary>Unique across families.</summary>
        public string Code { get; set; }
        public string Description { get; set; }
        public string Barcode { get; set; }
        /// <summary>The unit of measure (PZ, MT, LT).</summary>
        public string Um { get; set; }
        public EnStatoArticolo State { get; set; }
        /// <summary>The quantity in each warehouse that holds it, by warehouse code.</summary>
        public Dictionary<int, double> Stock { get; set; } = new Dictionary<int, double>();
    }

    /// <summary>A line a device read for a stock movement (AggiungiArticoloLetto), kept until it is sent.</summary>
    public class ArticleRead
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public int Sequence { get; set; }
        public byte? DocumentType { get; set; }
        public byte? Operation { get; set; }
        public byte? Cause { get; set; }
        public byte? DuplicationCause { get; set; }
        public int? UnloadWarehouse { get; set; }
        public int? LoadWarehouse { get; set; }
        public string Barcode { get; set; }
        public string Family { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public double Quantity { get; set; }
    }

    /// <summary>A stock movement: the quantity leaves the unload warehouse and enters the load one (either may be none).</summary>
    public class StockMovement
    {
        public int Number { get; set; }
        public DateTime When { get; set; }
        public string User { get; set; }
        public byte? DocumentType { get; set; }
        public byte? Cause { get; set; }
        public int? UnloadWarehouse { get; set; }
        public int? LoadWarehouse { get; set; }
        public string Family { get; set; }
        public string Code { get; set; }
        public double Quantity { get; set; }
    }

    /// <summary>The quantity of an article counted in a warehouse under one count number (1 to 5).</summary>
    public class InventoryCount
    {
        public int Warehouse { get; set; }
        public string Family { get; set; }
        public string Code { get; set; }
        public int Number { get; set; }
        public double Quantity { get; set; }
        public string User { get; set; }
        public DateTime When { get; set; }
    }
}
