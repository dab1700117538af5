/*
 * Keeps a bore's ordered layers and the sample tests assigned to them, along with a command that
 * asks the bore to rebuild its sample list. Each change to the layer list re-stamps every test's
 * position in the bore's test list and hooks one shared handler onto each layer's element list.
 * That handler renumbers layers from 1 and numbers the tests inside each layer. FillNextLayer and
 * ResetLayerElements add tests to layers, or remove and rebuild them, keeping the layers and
 * Bore.TestList in step. The Bore must be assigned before the layer list or any element list
 * changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using IxvoLia.Shared;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace IxvoLia.Model
{
    public class LayerCollection : BaseModel, IEnumerable<Layer>
    {
        public IEnumerator<Layer> GetEnumerator() => LayerList.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => LayerList.GetEnumerator();

        // bit 1: test kinds the bore's technique does not allow, bit 2: layers out of the bore's depth
        public LayerValidationStatus LayerValidationStatus => (LayerValidationStatus)((Bore == null || Bore.BoreTechniquesCompatible ? 0 : (int)LayerValidationStatus.Compatibility) | (Bore == null || Bore.Depth == null || Bore.LayeringDepthOK ? 0 : (int)LayerValidationStatus.FinalDepth));

        private Bore _bore;
        public Bore Bore
        {
            get { return _bore; }
            set { _bore = value; }
        }

        /// <summary>
        /// The constructor subscribes to the list it creates; a list assigned later through this
        /// field or the setter below gets no subscription here.
        /// </summary>
        public ObservableCollection<Layer> _LayerList;
        /// <summary>
        /// Gets and sets LayerList
        /// </summary>
        public ObservableCollection<Layer> LayerList
        {
            get { return _LayerList; }
            set { _LayerList = value; }
        }

        public bool IsEnableLayeringUSCS { get; private set; }

        public void RefreshIsEnableLayeringUSCS()
        {
            // True only while no layer has its own ModelUSCS and the bore holds at least one
            // ModelUSCS test; this reads Bore, so it needs a bore attached.
            IsEnableLayeringUSCS = LayerList.All(c => c.ModelUSCS == null) && Bore.TestList.OfType<ModelUSCS>().Any();
        }

        bool m_automaticLayeringIsUscsWithoutPercentage;
        public bool AutomaticLayeringIsUscsWithoutPercentage { get { return m_automaticLayeringIsUscsWithoutPercentage; } set { m_automaticLayeringIsUscsWithoutPercentage = value; } }



        /// <summary>
        /// Initializes a new instance of the LayerCollection class
        /// </summary>
        public LayerCollection()
        {
            LayerList = new ObservableCollection<Layer>();
            LayerList.CollectionChanged += LayerList_CollectionChanged;
            // The command keeps this instance and reaches the bore through it when it runs.
            m_automaticLayeringCommand = new AutomaticLayeringCommand(this);
        }

        /// <summary>
        /// One delegate shared by every layer's element list; it is built on first use and kept
        /// after that.
        /// </summary>
        NotifyCollectionChangedEventHandler elementsChanged;

        private void LayerList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var index = 0;
            // Level1 is the test's position in Bore.TestList, null entries included: for [SptDp,
            // null, USCS] the levels are 0 and 2.
            foreach (var item in Bore.TestList)
            {
                var modelElement = item;
                if (modelElement == null)
                {
                    index++;
                    continue;
                }

                var modelSPTDP = modelElement as ModelSptDp;
                if (modelSPTDP != null)
                {
                    modelSPTDP.Level1 = index;
                }
                var modelUSCS = modelElement as IxvoLia.Model.ModelUSCS;
                if (modelUSCS != null)
                {
                    modelUSCS.Level1 = index;
                }

                // A test that is in no layer gets a throwaway Layer here, so the hook below lands
                // on an element list nothing else holds.
                ObservableCollection<BaseTest> elements = (LayerList.FirstOrDefault(l => l.Elements.Contains(item)) ?? new Layer()).Elements;
                // Because the same delegate is removed before it is added, each element list keeps
                // a single subscription.
                elements.CollectionChanged -= elementsChanged; // once per layer, however often the list changes
                elements.CollectionChanged += elementsChanged ??= (o, e2) =>
                {
                    // A move only reorders items, so the numbering is left as it is.
                    if (e2.Action == NotifyCollectionChangedAction.Move)
                        return;
                    for (int i = 0; i < LayerList.Count; i++)
                    {
                        LayerList[i].Number = i + 1;
                    }

                    foreach (var item2 in LayerList)
                    {
                        // Level3 counts only SptDp and USCS tests within one layer and starts at
                        // 1; for [SptDp, other, USCS] they get 1 and 2.
                        int lvl3 = 0;
                        foreach (var e4 in item2.Elements)
                        {
                            if (e4 is Model.ModelSptDp)
                            {
                                ((Model.ModelSptDp)e4).Level3 = ++lvl3;
                            }
                            if (e4 is Model.ModelUSCS)
                            {
                                ((Model.ModelUSCS)e4).Level3 = ++lvl3;
                            }

                        }
                    }


                };
                index++;
            }
        }


        #region ICommand
        AutomaticLayeringCommand m_automaticLayeringCommand;
        public AutomaticLayeringCommand AutomaticLayeringCommand { get { return m_automaticLayeringCommand; } }

        internal void FillNextLayer(Layer layer)
        {
            var location = LayerList.IndexOf(layer);

            // Only the next one or two layers after the given one are considered, and only the
            // first that holds fewer elements than NbElement is filled.
            if (location != LayerList.Count - 1)
                for (var i = 1; i <= 2 && location + i < LayerList.Count; i++)
                {
                    var objPrevLayer = LayerList[location + i];
                    if (objPrevLayer.Elements.Count < objPrevLayer.NbElement)
                    {
                        var next_layer = LayerList[location + i];
                        var depth_start = next_layer.Ceil;
                        var end_depth = next_layer.Depth.DoubleValue;

                        // This works out to the layer's Ceil, and start_depth is that value
                        // rounded to the nearest half unit, so 3.3 gives 3.5.
                        var attractor = end_depth - (next_layer.Depth.DoubleValue - next_layer.Ceil);
                        var start_depth = Math.Round(attractor * 2, MidpointRounding.AwayFromZero) / 2;

                        if (next_layer.Elements.Count == 0)
                        {
                            // An empty layer gets its Ceil moved 0.25 below the rounded start, and
                            // the unrounded ceiling becomes the end depth.
                            start_depth -= 0.25;
                            next_layer.Ceil = start_depth;
                            end_depth = attractor;
                        }
                        else
                        {
                            // If rounding went down, the start moves to the next half unit above
                            // the ceiling; for a Ceil of 3.2 the rounded 3.0 becomes 3.5.
                            if (attractor > start_depth)
                            {
                                start_depth += 0.50;
                            }
                        }


                        // Only the missing slots are filled, at evenly spaced depths. For start
                        // 3.5, end 5.5, NbElement 4 and one element already present, the new tests
                        // sit at 4.0, 4.5 and 5.0.
                        for (var j = next_layer.Elements.Count; j < next_layer.NbElement; j++)
                        {
                            var mSptDp = new ModelSptDp { Bore = Bore, Depth = new TextDouble(start_depth + (end_depth - start_depth) * j / next_layer.NbElement) };
                            mSptDp.Number = j + 1;
                            next_layer.Elements.Add(mSptDp);
                            // Each new test goes both into the layer and into the bore's test
                            // list, so the two stay in step.
                            Bore.TestList.Add(mSptDp);
                        }
                        break;
                    }
                }
        }

        /// <summary>
        /// Removing the eletment from the inner list according to elements in the layer list
        /// </summary>
        /// <param name="layer"></param>
        internal string ResetLayerElements(Layer layer)
        {
            // last layer properties, logging and erasing
            var layerLocation = LayerList.IndexOf(layer);
            // log the depth_start
            var MU_down_layer_DepthStart = layer.Ceil;
            // log the end depth
            var MU_down_layer_EndDepth = layer.Depth.DoubleValue;

            // The scan below starts at the layer's bottom and steps up by 0.25 while it stays
            // above Ceil. For end 5.0 and Ceil 4.0 it visits 5.0, 4.75, 4.5 and 4.25, but not 4.0.
            var MU_running_down = MU_down_layer_EndDepth;
            // clearing the element from the inspector area
            while (layer.Elements.Count != 0)
            {
                // Before a removed SptDp leaves the layer, its value is zeroed, it is marked
                // excluded and its Level3 is cleared; USCS tests are excluded and cleared the same
                // way.
                if (layer.Elements[layer.Elements.Count - 1] is Model.ModelSptDp)
                {
                    ((Model.ModelSptDp)layer.Elements[layer.Elements.Count - 1]).Value = new TextDouble(0.0);
                    ((Model.ModelSptDp)layer.Elements[layer.Elements.Count - 1]).Exclude = true;
                    ((Model.ModelSptDp)layer.Elements[layer.Elements.Count - 1]).Level3 = 0;
                }
                if (layer.Elements[layer.Elements.Count - 1] is Model.ModelUSCS)
                {
                    ((Model.ModelUSCS)layer.Elements[layer.Elements.Count - 1]).Exclude = true;
                    ((Model.ModelUSCS)layer.Elements[layer.Elements.Count - 1]).Level3 = 0;
                }



                layer.Elements.RemoveAt(layer.Elements.Count - 1);
            }

            // replacing the modelUSCS depth_start elementsi on the inner list
            for (; MU_running_down > MU_down_layer_DepthStart; MU_running_down -= 0.25)
            {
                if (!layer.Elements.Any(item => item.Depth == MU_running_down))
                {

                    // An SptDp whose depth rounds to the current quarter step brings back an
                    // existing USCS test at that depth and marks it included again; none is
                    // created in this branch.
                    if (Bore.ListFT_SptDP.Any(item => Math.Round(item.Depth * 4, MidpointRounding.AwayFromZero) / 4 == MU_running_down))
                    {
                        if (Bore.ListLTI_USCS.Any(item => item.Depth == MU_running_down))
                        {
                            ModelUSCS temp = Bore.ListLTI_USCS.First(item => item.Depth == MU_running_down);
                            temp.Exclude = false;
                            layer.Elements.Add(temp);
                        }
                    }
                    else
                    {
                        // A new USCS test is created only when the bore already has at least 10
                        // USCS tests and none at this depth; it is also added to Bore.TestList.
                        if (Bore.ListLTI_USCS.Count >= 10 && !Bore.ListLTI_USCS.Any(item => item.Depth == MU_running_down))
                        {

                            Model.ModelUSCS mUSCS_temp = new Model.ModelUSCS { Bore = Bore };
                            mUSCS_temp.Exclude = false;
                            mUSCS_temp.Depth = new TextDouble(MU_running_down);
                            mUSCS_temp.Number = Bore.ListLTI_USCS.Count + 1;
                            layer.Elements.Add(mUSCS_temp);
                            Bore.TestList.Add(mUSCS_temp);

                        }
                    }
                }
            }

            // adjusting the end_depth to its maximum end depth if the layer is the last one
            if (layerLocation == LayerList.Count - 1)
            {
                // re-draw the image of the last element if custom)
                if (layer.ModelUSCS != null)
                {
                    // Only the last layer gets its USCS text refreshed from its own ModelUSCS, and
                    // that test is moved to the layer's bottom depth.
                    layer.USCS = layer.ModelUSCS.CalculatedUSCS.ToString(USCSFormat.Abbreviated);

                }
                // change the new depth
                if (layer.ModelUSCS != null) layer.ModelUSCS.Depth = new TextDouble(MU_down_layer_EndDepth);
                if (Bore.Depth != null && layer.Depth.DoubleValue > Bore.Depth.DoubleValue)
                {
                    // The returned text is how far the last layer reaches past the bore's depth,
                    // to two decimals; a layer at 12.5 in a bore of 12.0 gives "0.5".
                    return Math.Round(layer.Depth.DoubleValue - Bore.Depth.DoubleValue, 2).ToString();

                }
            }
            // An empty string means no overshoot was found, or the layer is not the last one.
            return "";
        }
        #endregion ICommand
    }


    #region AutomaticLayeringCommand

    public class AutomaticLayeringCommand : ICommand
    {
        private LayerCollection _layerCollection;

        /// <summary>
        /// Gets and sets LayerCollection
        /// </summary>
        public LayerCollection LayerCollection
        {
            get { return _layerCollection; }
            set { _layerCollection = value; }
        }

        /// <summary>
        /// Initializes a new instance of the AutomaticLayeringCommand class
        /// </summary>
        public AutomaticLayeringCommand(LayerCollection layerCollection)
        {
            _layerCollection = layerCollection;
        }
        #region ICommand

        public void Execute(object parameter)
        {
            // The parameter is ignored; the command simply has the bore rebuild its sample list.
            _layerCollection.Bore.UpdateBoreSampleList();
        }


        public bool CanExecute(object parameter)
        {
            // The command is always enabled, and nothing in the shown code raises
            // CanExecuteChanged.
            return true;
        }

        public event EventHandler CanExecuteChanged;
        #endregion ICommand
    }
    #endregion AutomaticLayeringCommand
}
