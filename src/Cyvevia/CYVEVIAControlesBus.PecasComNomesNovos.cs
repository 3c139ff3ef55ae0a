/*
 * Links the parts of a vehicle model to fields of CYVEVIAControlesBus by searching each part's
 * name for short code strings. ConfiguraPecasComNomesNovos works in three stages. First it copies
 * the layer of meshRootPrasCamadas onto that root's active children. Then it walks this object's
 * active hierarchy and runs dozens of independent code checks on every part. Finally it turns the
 * local lists it filled into arrays on the component. During the walk it may reparent wheels, call
 * CriaColliderNoBotao and assign materials, so the parentRoda, matEspelho and meshRootPrasCamadas
 * fields it reads only take effect if they are set before the call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cyvevia
{
    public partial class CYVEVIAControlesBus : MonoBehaviour
    {
        /// <summary>
        /// Scans every active descendant of this object once and wires each part by the name codes
        /// found anywhere in its name. String.Contains is an ordinal, case-sensitive substring
        /// test. Each code check sits in its own empty try/catch, so a part that throws skips only
        /// that one check and the scan carries on with the next code. For example, a matched part
        /// with no MeshRenderer whose material is being set throws and is skipped. Fields that hold
        /// a single part keep the last match the scan reaches, while the lists collect every match.
        /// </summary>
        private void ConfiguraPecasComNomesNovos()
        {
                // meshRootPrasCamadas must be assigned before this runs. This copy sits outside
                // any try block, so a failure here stops the whole method before any part is
                // wired. The returned array includes the root itself and skips inactive
                // descendants, which keep their own layer.
                Transform[] pecasDoMeshRoot = this.meshRootPrasCamadas.GetComponentsInChildren<Transform>();
                // The loop runs over every element of the array, including meshRootPrasCamadas
                // itself, whose layer is simply written back unchanged. Objects that become
                // children of that root after this loop are not covered, because the array was
                // taken before the scan below.
                for (int i = 0; i < pecasDoMeshRoot.Length; i++)
                {
                    // The root's layer is read again on each pass, but nothing in this loop
                    // changes it, so every element ends on the same layer. For example, if the
                    // root is on layer 8, all its active children end on layer 8 as well.
                    pecasDoMeshRoot[i].gameObject.layer = this.meshRootPrasCamadas.layer;
                }
                // Each list gathers the renderers of the name code it is named after, and becomes an
                // array after the scan.
                List<MeshRenderer> listPPSDX = new List<MeshRenderer>();
                // Every list starts empty on each call, so nothing collected by an earlier call
                // carries over into them. Only the component fields assigned at the end outlive
                // this method.
                List<MeshRenderer> listPRPMX = new List<MeshRenderer>();
                List<MeshRenderer> listAWIPX = new List<MeshRenderer>();
                // The AWBK, AWFR, AWD, AEM1 and ASU lists come in ON and OFF pairs. Each pair is
                // filled inside a single try block, and which member of a pair gates the flag is
                // settled after the loop.
                List<MeshRenderer> listAWBKXON = new List<MeshRenderer>();
                List<MeshRenderer> listAWBKXOFF = new List<MeshRenderer>();
                List<MeshRenderer> listAWFRXON = new List<MeshRenderer>();
                List<MeshRenderer> listAWFRXOFF = new List<MeshRenderer>();
                List<MeshRenderer> listAWDXON = new List<MeshRenderer>();
                List<MeshRenderer> listAWDXOFF = new List<MeshRenderer>();
                List<MeshRenderer> listAEM1XON = new List<MeshRenderer>();
                List<MeshRenderer> listAEM1XOFF = new List<MeshRenderer>();
                List<MeshRenderer> listASUXON = new List<MeshRenderer>();
                List<MeshRenderer> listASUXOFF = new List<MeshRenderer>();
                // The three ABLK lists split the ON state by a final letter. ABLKXONR and ABLKXONL
                // each need that last letter, so a name holding only ABLKXON lands in none of the
                // three lists.
                List<MeshRenderer> listABLKXOFF = new List<MeshRenderer>();
                List<MeshRenderer> listABLKXONR = new List<MeshRenderer>();
                List<MeshRenderer> listABLKXONL = new List<MeshRenderer>();
                // The key lists follow the same shape as the ABLK ones: one OFF list and two ON
                // lists, told apart by a final digit.
                List<MeshRenderer> listAKEYXOFF = new List<MeshRenderer>();
                List<MeshRenderer> listAKEYXON1 = new List<MeshRenderer>();
                List<MeshRenderer> listAKEYXON2 = new List<MeshRenderer>();
                // There is one list per position: AGB1 to AGB6, plus AGBR and AGBN. All eight are
                // converted together after the loop, and only when listAGB1 is non-empty.
                List<MeshRenderer> listAGB1 = new List<MeshRenderer>();
                List<MeshRenderer> listAGB2 = new List<MeshRenderer>();
                List<MeshRenderer> listAGB3 = new List<MeshRenderer>();
                List<MeshRenderer> listAGB4 = new List<MeshRenderer>();
                List<MeshRenderer> listAGB5 = new List<MeshRenderer>();
                List<MeshRenderer> listAGB6 = new List<MeshRenderer>();
                List<MeshRenderer> listAGBR = new List<MeshRenderer>();
                List<MeshRenderer> listAGBN = new List<MeshRenderer>();
                // listATU1 stores Transforms rather than MeshRenderers, so the ATU1 parts need no
                // renderer to be collected.
                List<Transform> listATU1 = new List<Transform>();
                // ZTWN and ZTWC collect two separate sets of renderers, which become two
                // independent arrays with no link between their entries.
                List<MeshRenderer> listZTWN = new List<MeshRenderer>();
                List<MeshRenderer> listZTWC = new List<MeshRenderer>();
                // The MUIC renderers gathered here end up in multiplexAcesos. They get no collider
                // and no flag.
                List<MeshRenderer> listMUIC = new List<MeshRenderer>();
                // The array is taken once before the loop, so reparenting wheels inside the loop
                // does not change what is visited. A moved wheel still goes through every later
                // code check. The call without includeInactive returns this object itself plus
                // only its active descendants. A part whose GameObject starts disabled therefore
                // gets no collider, no material and no field here.
                Transform[] pecas = base.transform.GetComponentsInChildren<Transform>();
                // Each pass runs every code check on the current part, with no else and no early
                // continue. One part can therefore match several codes and be handled by each of
                // them. For example, a name containing both MUL1 and MUFN1 fills both button
                // fields and is passed to CriaColliderNoBotao twice.
                for (int i = 0; i < pecas.Length; i++)
                {
                        // This local named transform hides the component's own transform property
                        // for the rest of the loop body. Every use of transform below means the
                        // scanned part, while base.transform above is the one that means this
                        // object.
                        Transform transform = pecas[i];

                        // Wheel reparenting runs only when ConfigurarRodasRuntime is false. A null
                        // parentRoda field leaves that wheel where it is. The six checks are
                        // independent, in the order E1, E2, E3, D1, D2, D3. A name holding two
                        // wheel codes is therefore moved twice and ends under the later parent.
                        if (!this.ConfigurarRodasRuntime)
                        {
                                // Each wheel code has its own try block. An exception while moving
                                // a part for one wheel therefore does not stop the checks for the
                                // other five wheels on that same part.
                                try
                                {
                                        // Either spelling selects the same parent. "WLL1" does not
                                        // contain "WL1", which is why both are tested; the same
                                        // holds for the other five wheels.
                                        if (transform.name.Contains("WL1") || transform.name.Contains("WLL1"))
                                        {
                                                // UnityEngine.Object overloads ==, so a parentRodaE1
                                                // that refers to a destroyed object also compares
                                                // equal to null here, and the wheel stays where it
                                                // is.
                                                if (this.parentRodaE1 != null)
                                                {
                                                        // A wheel that is already under parentRodaE1 is
                                                        // reparented to the same object and snapped to its
                                                        // origin again. Running the method a second time
                                                        // therefore leaves the wheel in the same place.
                                                        transform.SetParent(this.parentRodaE1);
                                                        // SetParent keeps the world rotation and scale
                                                        // because worldPositionStays defaults to true. Only
                                                        // the position is then snapped onto the parent's
                                                        // origin, so the wheel's pivot must already sit at
                                                        // its hub for this to line up.
                                                        transform.localPosition = Vector3.zero;
                                                }
                                        }
                                }
                                catch
                                {
                                }
                                // This is the second left wheel, with the same rules as the first.
                                // As with every substring test here, a longer number such as WL20
                                // also contains WL2 and would be moved under parentRodaE2.
                                try
                                {
                                        if (transform.name.Contains("WL2") || transform.name.Contains("WLL2"))
                                        {
                                                // A null parentRodaE2 leaves a matching part under
                                                // its current parent without throwing, so the field
                                                // may stay unset when no part carries this code.
                                                if (this.parentRodaE2 != null)
                                                {
                                                        transform.SetParent(this.parentRodaE2);
                                                        // The snap comes after the reparent, so the zero
                                                        // position is measured in parentRodaE2's space. With
                                                        // the two lines swapped, the position would be
                                                        // zeroed in the old parent's space, and SetParent
                                                        // would then keep that world point.
                                                        transform.localPosition = Vector3.zero;
                                                }
                                        }
                                }
                                catch
                                {
                                }
                                // Third left wheel: either WL3 or WLL3 moves the part under
                                // parentRodaE3, with the same null check and snap as the other
                                // wheels.
                                try
                                {
                                        if (transform.name.Contains("WL3") || transform.name.Contains("WLL3"))
                                        {
                                                if (this.parentRodaE3 != null)
                                                {
                                                        transform.SetParent(this.parentRodaE3);
                                                        transform.localPosition = Vector3.zero;
                                                }
                                        }                      
                                }
                                catch
                                {
                                }
                                // The right wheels are tested after the left ones. A name
                                // containing both WL1 and WR1 is therefore moved under
                                // parentRodaE1 first and ends under parentRodaD1.
                                try
                                {
                                        if (transform.name.Contains("WR1") || transform.name.Contains("WRR1"))
                                        {
                                                if (this.parentRodaD1 != null)
                                                {
                                                        transform.SetParent(this.parentRodaD1);
                                                        transform.localPosition = Vector3.zero;
                                                }
                                        }                      
                                }
                                catch
                                {
                                }
                                try
                                {
                                        // Second right wheel: WR2 or WRR2 selects parentRodaD2.
                                        // Names such as WR21 also contain WR2 and are moved here.
                                        if (transform.name.Contains("WR2") || transform.name.Contains("WRR2"))
                                        {
                                                if (this.parentRodaD2 != null)
                                                {
                                                        transform.SetParent(this.parentRodaD2);
                                                        transform.localPosition = Vector3.zero;
                                                }
                                        }                            
                                }
                                catch
                                {
                                }
                                try
                                {
                                        // This is the last wheel check. After it, the part goes on
                                        // through all the remaining codes below, whatever its new
                                        // parent is.
                                        if (transform.name.Contains("WR3") || transform.name.Contains("WRR3"))
                                        {
                                                if (this.parentRodaD3 != null)
                                                {
                                                        transform.SetParent(this.parentRodaD3);
                                                        transform.localPosition = Vector3.zero;
                                                }
                                        }
                                }
                                catch
                                {
                                }
                        }
                        // controles angulares com efeito
                        try
                        {
                                // PNSPD and PNRPM fill single fields, while PPSDX and PRPMX fill
                                // lists. A model may have both kinds, and all of them are kept.
                                if (transform.name.Contains("PNSPD"))
                                {
                                        // Only the Transform is stored, so this check cannot fail
                                        // for lack of a MeshRenderer. A part with no renderer is
                                        // still accepted as PNSPD.
                                        this.PNSPDtransformPonteiroVelocidade = transform;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // A name holding both PNSPD and PNRPM fills both pointer fields
                                // with the same Transform, because the two checks are independent.
                                if (transform.name.Contains("PNRPM"))
                                {
                                        this.PNRPMtransformPonteiroRPM = transform;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("PPSDX"))
                                {
                                        // GetComponent returns null when the part has no
                                        // MeshRenderer, and List.Add accepts null without
                                        // throwing. The arrays built from these lists can
                                        // therefore hold null entries, and any code reading them
                                        // has to allow for that.
                                        listPPSDX.Add(transform.GetComponent<MeshRenderer>());
                                }
                        }
                        catch
                        {
                        }
                        // The PRPMX check follows the same rule as PPSDX: every match is appended,
                        // and a part without MeshRenderer adds a null entry.
                        try
                        {
                                if (transform.name.Contains("PRPMX"))
                                {
                                        // RPM pointer renderers are appended in the order of the
                                        // pecas array. Their positions in ponteirosRPMPPRPM after
                                        // the loop follow that same order.
                                        listPRPMX.Add(transform.GetComponent<MeshRenderer>());
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AWIPX"))
                                {
                                        // Every AWIPX entry, a null one included, counts toward
                                        // qtdeLimpadoresAnimados after the loop.
                                        listAWIPX.Add(transform.GetComponent<MeshRenderer>());
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUIC"))
                                {
                                        // MUIC parts are only collected here. A part whose name
                                        // also holds another multiplex code gets that code's
                                        // handling as well.
                                        listMUIC.Add(transform.GetComponent<MeshRenderer>());
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUL1"))
                                {
                                        // MUL1 also matches longer names such as MUL10, which
                                        // would overwrite multiBtLuz1 and receive a collider too.
                                        // With two MUL1 parts, both get colliders, but only the
                                        // one scanned last stays in the field.
                                        this.multiBtLuz1 = transform.GetComponent<MeshRenderer>();
                                        // Each multiplex button keeps its renderer and gets a
                                        // collider. The multiplex screens MUXLST and MUXDES
                                        // further down get no collider.
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUL2"))
                                {
                                        // The renderer is fetched before CriaColliderNoBotao is
                                        // called. multiBtLuz2 can therefore already be set even if
                                        // the collider call then throws and the catch absorbs it.
                                        this.multiBtLuz2 = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUL3"))
                                {
                                        // This is the third MUL button, handled like the first
                                        // two: one field and one collider request per matching
                                        // part.
                                        this.multiBtLuz3 = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUFN1"))
                                {
                                        // The MUFN buttons work like the MUL ones. Each match sets
                                        // one field and passes its GameObject to
                                        // CriaColliderNoBotao with false.
                                        this.multiBtVentilador1 = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUFN2"))
                                {
                                        // MUFN2 fills multiBtVentilador2. A part matching both
                                        // MUFN1 and MUFN2 would fill both fields and be passed to
                                        // CriaColliderNoBotao twice.
                                        this.multiBtVentilador2 = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUFN3"))
                                {
                                        // This is the last MUFN button. Like the others, a match
                                        // without MeshRenderer sets the field to null and still
                                        // gets a collider request.
                                        this.multiBtVentilador3 = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUDES"))
                                {
                                        // MUXDES does not contain MUDES, because of the X, so the
                                        // screen matched further down is not also taken for this
                                        // button.
                                        this.multiBtLigarItinerario = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // "MUCSR" also contains "CSR"; the CSR check further down leaves
                                // it out, so the button is not taken as texPaiParadaSolicitada.
                                if (transform.name.Contains("MUCSR"))
                                {
                                        this.multiBtLimparParadaSolicitada = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUWIP1"))
                                {
                                        // MUWIP1 and MUWIP2 differ only in their last digit, so
                                        // each goes to its own field. A name like MUWIP12 contains
                                        // MUWIP1 only and fills multiBtLigarLimpador1.
                                        this.multiBtLigarLimpador1 = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUWIP2"))
                                {
                                        // The second MUWIP button follows the same pattern: the
                                        // renderer goes into multiBtLigarLimpador2 and a collider
                                        // is requested.
                                        this.multiBtLigarLimpador2 = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // Screens are stored by renderer only. When the part has no
                                // MeshRenderer the field becomes null rather than being left
                                // unchanged.
                                if (transform.name.Contains("MUXLST"))
                                {
                                        // A null result from GetComponent overwrites any earlier
                                        // value of multiTelaParadaSolicitada, including one set by
                                        // an earlier MUXLST part in this same scan.
                                        this.multiTelaParadaSolicitada = transform.GetComponent<MeshRenderer>();
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("MUXDES"))
                                {
                                        // No collider is requested for this screen. Only its
                                        // renderer, or null, is stored in multiTelaLetreiroLigado.
                                        this.multiTelaLetreiroLigado = transform.GetComponent<MeshRenderer>();
                                }
                        }
                        catch
                        {
                        }
                        // controles com animacao e sem efeito
                        try
                        {
                                // Only AIRC1, AIRC5, AIRC6 and AIRC9 get a collider here. No
                                // renderer or field is kept for them, and other AIRC numbers get
                                // nothing.
                                if (transform.name.Contains("AIRC1") || transform.name.Contains("AIRC5") || transform.name.Contains("AIRC6") || transform.name.Contains("AIRC9"))
                                {
                                        // AIRC15 contains both AIRC1 and AIRC5, but the ||
                                        // operators join the tests into one condition, so
                                        // CriaColliderNoBotao is called once for it. A name such
                                        // as AIRC12 contains AIRC1 and gets a collider too.
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // AWBKXOFF and AWBKXON differ in the letter after the X, so
                                // neither contains the other, and a part lands in one list unless
                                // its name holds both codes.
                                if (transform.name.Contains("AWBKXOFF"))
                                {
                                        listAWBKXOFF.Add(transform.GetComponent<MeshRenderer>());
                                        // The window, cover and sun visor parts pass true to
                                        // CriaColliderNoBotao, while every other button in this
                                        // method passes false.
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                                // The ON test shares this try with the OFF test. If the OFF branch
                                // throws for a part, the ON test for that same part is skipped.
                                // The paired blocks below follow the same layout.
                                if (transform.name.Contains("AWBKXON"))
                                {
                                        listAWBKXON.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AWFRXOFF"))
                                {
                                        // The AWFR parts fill their own pair of lists, which are
                                        // kept apart from AWBK. OFF is again tested before ON.
                                        listAWFRXOFF.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                                if (transform.name.Contains("AWFRXON"))
                                {
                                        listAWFRXON.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AWDXOFF"))
                                {
                                        // The order of the two tests only matters for a name that
                                        // matches both. A throw in the OFF branch would then skip
                                        // the ON branch for that part.
                                        listAWDXOFF.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                                if (transform.name.Contains("AWDXON"))
                                {
                                        listAWDXON.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AEM1XON"))
                                {
                                        // In this pair the ON test runs before the OFF test, so a
                                        // throw on an ON part skips the OFF test instead.
                                        listAEM1XON.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                                if (transform.name.Contains("AEM1XOFF"))
                                {
                                        listAEM1XOFF.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("ASUXON"))
                                {
                                        // ASU follows the AEM1 order, ON first and OFF second, and
                                        // both branches request a collider with true.
                                        listASUXON.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                                if (transform.name.Contains("ASUXOFF"))
                                {
                                        listASUXOFF.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, true);
                                }
                        }
                        catch
                        {
                        }
                        // The turn signal lever parts only have their renderers collected, and no
                        // collider is created for them.
                        try
                        {
                                if (transform.name.Contains("ABLKXOFF"))
                                {
                                        // No CriaColliderNoBotao call sits in this block, so a
                                        // part matching ABLKXOFF is only added to its list, with
                                        // null when it has no MeshRenderer.
                                        listABLKXOFF.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("ABLKXONR"))
                                {
                                        // ABLKXONR and ABLKXONL end in different letters, so one
                                        // lever part goes to one side unless its name holds both
                                        // codes.
                                        listABLKXONR.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("ABLKXONL"))
                                {
                                        listABLKXONL.Add(transform.GetComponent<MeshRenderer>());
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AKEYXOFF"))
                                {
                                        // Key parts call CriaColliderNoBotao right after being
                                        // listed. If that call throws on an AKEYXOFF part, the ON1
                                        // and ON2 tests for that part are skipped.
                                        listAKEYXOFF.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AKEYXON1"))
                                {
                                        // AKEYXON12 would contain AKEYXON1 but not AKEYXON2, so it
                                        // would join only listAKEYXON1.
                                        listAKEYXON1.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AKEYXON2"))
                                {
                                        listAKEYXON2.Add(transform.GetComponent<MeshRenderer>());
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        // The gear lever parts get no collider, whereas the AAU selector parts
                        // below do. AAUBASE is the exception and only keeps its renderer.
                        try
                        {
                                if (transform.name.Contains("AGB1"))
                                {
                                        // Gear parts only go into lists. A gear part without
                                        // MeshRenderer adds a null entry to its gear's list, which
                                        // carries over into the matching cambioAGB array.
                                        listAGB1.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("AGB2"))
                                {
                                        listAGB2.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("AGB3"))
                                {
                                        listAGB3.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("AGB4"))
                                {
                                        listAGB4.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("AGB5"))
                                {
                                        listAGB5.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("AGB6"))
                                {
                                        listAGB6.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("AGBR"))
                                {
                                        // AGBR and AGBN are different letters, so the R and N
                                        // parts share a list only if one name holds both codes.
                                        listAGBR.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("AGBN"))
                                {
                                        listAGBN.Add(transform.GetComponent<MeshRenderer>());
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AAUBASE"))
                                {
                                        // AAUBASE stores only a renderer and requests no collider,
                                        // unlike the six state parts that follow.
                                        this.cambioAAUBASE = transform.GetComponent<MeshRenderer>();
                                }
                                if (transform.name.Contains("AAUDXON"))
                                {
                                        // Each AAU state code fills one field. A second part with
                                        // the same code overwrites that field, but both parts keep
                                        // their collider requests.
                                        this.cambioAAUDXON = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AAUDXOFF"))
                                {
                                        this.cambioAAUDXOFF = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AAUNXON"))
                                {
                                        // The AAUNXOFF and AAURXOFF fields assigned in this block
                                        // are the ones read after the loop to decide
                                        // animarCambioManual.
                                        this.cambioAAUNXON = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AAUNXOFF"))
                                {
                                        // A matching part with no MeshRenderer sets cambioAAUNXOFF
                                        // to null. The test after the loop can then fail even
                                        // though the code was found.
                                        this.cambioAAUNXOFF = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AAURXON"))
                                {
                                        this.cambioAAURXON = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AAURXOFF"))
                                {
                                        this.cambioAAURXOFF = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        // chuva
                        try
                        {
                                // Rain glass parts only get collected, with no collider. Their
                                // flag is decided after the scan.
                                if (transform.name.Contains("ZTWN"))
                                {
                                        // A name holding both ZTWN and ZTWC is added to both
                                        // lists, so the same renderer can appear in both arrays.
                                        listZTWN.Add(transform.GetComponent<MeshRenderer>());
                                }
                                if (transform.name.Contains("ZTWC"))
                                {
                                        listZTWC.Add(transform.GetComponent<MeshRenderer>());
                                }
                        }
                        catch
                        {
                        }
                        // controles com animacao
                        try
                        {
                                if (transform.name.Contains("ATU1"))
                                {
                                        // The Transform itself is added, so no entry in listATU1
                                        // can be null, unlike the renderer lists.
                                        listATU1.Add(transform);
                                }
                        }
                        catch
                        {
                        }
                        // controles com troca de materiais
                        try
                        {
                                // When the part has no MeshRenderer, GetComponent yields no
                                // renderer and setting sharedMaterial throws. The catch absorbs
                                // it, and the part keeps whatever material it had.
                                if (transform.name.Contains("MIR1"))
                                {
                                        // Assigning sharedMaterial puts the material asset itself
                                        // on this renderer without creating a per-renderer copy.
                                        // Any later change to that material is therefore seen by
                                        // every renderer using it.
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoEsq;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // The MIR2 part gets matEspelhoDir with the same handling. A null
                                // field is still assigned, since nothing here checks it.
                                if (transform.name.Contains("MIR2"))
                                {
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoDir;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // MIR3 uses matEspelhoMeio. The three mirror codes differ only in
                                // their digit, so a name such as MIR13 contains MIR1 only.
                                if (transform.name.Contains("MIR3"))
                                {
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoMeio;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // The material is set before the flag and the stored renderer.
                                // When the part has no MeshRenderer, that first assignment throws,
                                // the catch swallows it, and temCameraRe and rendererTelaCameraRe
                                // stay as they were. The CAM1R to CAMLR checks below behave the
                                // same way with their own flags.
                                if (transform.name.Contains("CAMRE"))
                                {
                                        // CAMRE is the only camera code whose renderer is also
                                        // stored, in rendererTelaCameraRe. The numbered camera
                                        // codes set just a material and a flag.
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamRe;
                                        this.temCameraRe = true;
                                        this.rendererTelaCameraRe = transform.GetComponent<MeshRenderer>();
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CAM1R"))
                                {
                                        // CAM1R and the other numbered camera codes set their flag
                                        // to true, never to false. A flag raised by an earlier
                                        // call therefore stays raised even if no matching part is
                                        // found now.
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamR1;
                                        this.temCameraR1 = true;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CAM2R"))
                                {
                                        // The second right camera screen gets matEspelhoCamR2 and
                                        // raises temCameraR2, following the CAM1R pattern.
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamR2;
                                        this.temCameraR2 = true;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CAM3R"))
                                {
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamR3;
                                        this.temCameraR3 = true;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CAM4R"))
                                {
                                        // CAM4R is the fourth right screen. Its flag, temCameraR4,
                                        // is set only after its material assignment succeeds.
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamR4;
                                        this.temCameraR4 = true;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CAM1L"))
                                {
                                        // The left camera screens put the digit before the L,
                                        // CAM1L to CAM3L, mirroring CAM1R to CAM3R on the right
                                        // side.
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamL1;
                                        this.temCameraL1 = true;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CAM2L"))
                                {
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamL2;
                                        this.temCameraL2 = true;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CAM3L"))
                                {
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamL3;
                                        this.temCameraL3 = true;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // The fourth left screen is matched by CAMLR and receives
                                // matEspelhoCamL4. A name holding only CAM4L matches none of the
                                // camera checks in this method.
                                if (transform.name.Contains("CAMLR"))
                                {
                                        transform.GetComponent<MeshRenderer>().sharedMaterial = this.matEspelhoCamL4;
                                        this.temCameraL4 = true;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // The steering wheel part fills two fields, its GameObject and its
                                // Transform, from the same match.
                                if (transform.name.Contains("ASTH"))
                                {
                                        // Both fields come from the same ASTH part, so after a
                                        // match they refer to one object. With several ASTH parts,
                                        // both take the one scanned last.
                                        this.pecaVolante = transform.gameObject;
                                        this.transformVolante = transform;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // The three-letter codes from here on match anywhere in a name.
                                // Any part whose name contains these letters, including parts
                                // named with a longer code, is caught as well, and the last one
                                // scanned wins.
                                if (transform.name.Contains("CLP"))
                                {
                                        // CLP stores the GameObject, not a renderer. No component
                                        // lookup is needed, so a part without MeshRenderer still
                                        // matches.
                                        this.texPainelAceso = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CBC"))
                                {
                                        // CBC, CBR and CBL are tested independently, so one part
                                        // whose name holds two of these codes fills both fields.
                                        this.texPaiSetas = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CBR"))
                                {
                                        this.texPaiSetasD = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CBL"))
                                {
                                        this.texPaiSetasE = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CBA"))
                                {
                                        // CBA fills texPaiBateria from the GameObject, with no
                                        // component lookup.
                                        this.texPaiBateria = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CHK"))
                                {
                                        // CHK fills texPaiFreioMaoLuz. Like the other three-letter
                                        // codes, every match overwrites the field.
                                        this.texPaiFreioMaoLuz = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CLB"))
                                {
                                        // CLB and CHB fill texPaiFarolBaixo and texPaiFarolAlto
                                        // from separate tests, so a name with both codes sets both
                                        // fields.
                                        this.texPaiFarolBaixo = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CHB"))
                                {
                                        this.texPaiFarolAlto = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // The exclusion looks for MUCSR anywhere in the name. A name
                                // holding both codes, such as CSR_MUCSR, is therefore left out as
                                // well.
                                if (transform.name.Contains("CSR") && !transform.name.Contains("MUCSR"))
                                {
                                        this.texPaiParadaSolicitada = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("CBK"))
                                {
                                        // CBK fills texPaiFreio, separate from the CHK field
                                        // above.
                                        this.texPaiFreio = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LEC"))
                                {
                                        // From LEC down to LSR, the L codes store GameObjects in
                                        // texLanternas and texObj fields. Like the C codes, they
                                        // need no renderer.
                                        this.texLanternasAcesas = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LIC"))
                                {
                                        // LIC fills texObjetosAcesosBusaoLigado, again with the
                                        // last matching part.
                                        this.texObjetosAcesosBusaoLigado = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LEH"))
                                {
                                        // LEH and LEL differ only in their last letter and fill
                                        // texObjLuzFarolAlto and texObjLuzFarolBaixo respectively.
                                        this.texObjLuzFarolAlto = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LEL"))
                                {
                                        this.texObjLuzFarolBaixo = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LRB"))
                                {
                                        // LRB and LLB fill texObjSetasD and texObjSetasE, and LRE
                                        // further down fills texObjSetasRe.
                                        this.texObjSetasD = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LLB"))
                                {
                                        this.texObjSetasE = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LRE"))
                                {
                                        this.texObjSetasRe = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LBR"))
                                {
                                        // LBR and LB2 are separate codes, for texObjSetasFreio and
                                        // texObjSetasFreio2. Neither contains the other.
                                        this.texObjSetasFreio = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LB2"))
                                {
                                        this.texObjSetasFreio2 = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LI1"))
                                {
                                        // LI1 to LI3 fill three texObjLuzInterna fields. A name
                                        // like LI12 contains LI1 only.
                                        this.texObjLuzInterna1 = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LI2"))
                                {
                                        this.texObjLuzInterna2 = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LI3"))
                                {
                                        this.texObjLuzInterna3 = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("LSR"))
                                {
                                        // LSR fills texObjParadaSolicitada, a field separate from
                                        // the texPaiParadaSolicitada set by CSR.
                                        this.texObjParadaSolicitada = transform.gameObject;
                                }
                        }
                        catch
                        {
                        }
                        // colisores para interação
                        try
                        {
                                // Both states of each button below get a collider, so whichever
                                // one is visible can be clicked.
                                if (transform.name.Contains("AHBKXON"))
                                {
                                        // AHBKXON and AHBKXOFF differ after the X, so each part
                                        // goes to one field. Both branches pass false to
                                        // CriaColliderNoBotao.
                                        this.freioAHBKOn = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AHBKXOFF"))
                                {
                                        this.freioAHBKOff = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AWB1XON"))
                                {
                                        // AWB1XON is not contained in AWBKXON or AWBF1XON, so
                                        // these buttons stay apart from the window group and from
                                        // the next block.
                                        this.btLimpadorAWB1On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AWB1XOFF"))
                                {
                                        this.btLimpadorAWB1Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AWBF1XON"))
                                {
                                        // The F in AWBF1 keeps this pair apart from AWB1. Either
                                        // state of it can fill its field and request a collider.
                                        this.btLimpadorAWBF1On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AWBF1XOFF"))
                                {
                                        this.btLimpadorAWBF1Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("ABL1XON"))
                                {
                                        // ABL1XON is not contained in any ABLKXON name, so these
                                        // buttons and the ABLK parts are matched separately.
                                        this.btABL1On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("ABL1XOFF"))
                                {
                                        this.btABL1Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("ABL2XON"))
                                {
                                        // The ABL2 pair is handled the same way as ABL1, with its
                                        // own two fields.
                                        this.btABL2On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("ABL2XOFF"))
                                {
                                        this.btABL2Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("ABL3XON"))
                                {
                                        // ABL3XON and ABL3XOFF fill btABL3On and btABL3Off. As in
                                        // every pair here, OFF is tested after ON within one try.
                                        this.btABL3On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("ABL3XOFF"))
                                {
                                        this.btABL3Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("ABLBXON"))
                                {
                                        // ABLBXON has a letter where ABL1 to ABL3 have a digit, so
                                        // it overlaps with none of them.
                                        this.btABLBOn = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("ABLBXOFF"))
                                {
                                        this.btABLBOff = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("ABHBXON"))
                                {
                                        // The ABHB pair fills btABHBOn and btABHBOff. A throw on
                                        // the ON part skips its OFF test.
                                        this.btABHBOn = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("ABHBXOFF"))
                                {
                                        this.btABHBOff = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AR1XON"))
                                {
                                        // The AR and AL pairs each keep one ON and one OFF
                                        // renderer in a btPorta field, and every state requests a
                                        // collider.
                                        this.btPortaAR1On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AR1XOFF"))
                                {
                                        this.btPortaAR1Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AR2XON"))
                                {
                                        // AR2 is matched separately from AR1, because the digit
                                        // sits right after AR.
                                        this.btPortaAR2On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AR2XOFF"))
                                {
                                        this.btPortaAR2Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AR3XON"))
                                {
                                        // AR3 fills btPortaAR3On and btPortaAR3Off, with the same
                                        // last-match rule.
                                        this.btPortaAR3On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AR3XOFF"))
                                {
                                        this.btPortaAR3Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AR4XON"))
                                {
                                        // AR4 completes the AR group. A name such as AR4XON2 still
                                        // contains AR4XON.
                                        this.btPortaAR4On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AR4XOFF"))
                                {
                                        this.btPortaAR4Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                // AL1XON is not contained in ABL1XON, because of the B, so the AL
                                // pairs and the ABL buttons do not catch each other's parts.
                                if (transform.name.Contains("AL1XON"))
                                {
                                        this.btPortaAL1On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AL1XOFF"))
                                {
                                        this.btPortaAL1Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AL2XON"))
                                {
                                        // AL2 follows the AL1 pattern, with its own ON and OFF
                                        // fields.
                                        this.btPortaAL2On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AL2XOFF"))
                                {
                                        this.btPortaAL2Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AL3XON"))
                                {
                                        // AL3 fills btPortaAL3On and btPortaAL3Off from separate
                                        // tests within one try.
                                        this.btPortaAL3On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AL3XOFF"))
                                {
                                        this.btPortaAL3Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                        try
                        {
                                if (transform.name.Contains("AL4XON"))
                                {
                                        // This block holds the last checks of the loop body. The
                                        // next part starts again from the wheel checks.
                                        this.btPortaAL4On = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                                if (transform.name.Contains("AL4XOFF"))
                                {
                                        this.btPortaAL4Off = transform.GetComponent<MeshRenderer>();
                                        this.CriaColliderNoBotao(transform.gameObject, false);
                                }
                        }
                        catch
                        {
                        }
                }
                // Every flag below is only ever set to true, and only when its list is non-empty.
                // With no matching parts the flag and its arrays keep whatever value they held
                // before this call, because nothing is cleared or reset to false.
                if (listPPSDX.Count > 0)
                {
                        // A single PPSDX part is enough here. One match gives
                        // animarVelocidadeNovoPPSD true and a one-element ponteirosVelocidadePPSD.
                        this.animarVelocidadeNovoPPSD = true;
                        this.ponteirosVelocidadePPSD = listPPSDX.ToArray();
                }
                if (listPRPMX.Count > 0)
                {
                        // The RPM pointers follow the same rule. For example, two PRPMX parts give
                        // animarRPMNovoPPRPM true and an array of length 2.
                        this.animarRPMNovoPPRPM = true;
                        this.ponteirosRPMPPRPM = listPRPMX.ToArray();
                }
                if (listAWIPX.Count > 0)
                {
                        this.animarLimpadoresNovoAWIP = true;
                        // limpadoresAWIP is a fresh array, so later changes to it have no effect
                        // on the local list, which is dropped when the method returns.
                        this.limpadoresAWIP = listAWIPX.ToArray();
                        // The count is the array length, null entries included. For example, 3
                        // AWIPX parts of which one has no MeshRenderer give qtdeLimpadoresAnimados
                        // = 3.
                        this.qtdeLimpadoresAnimados = this.limpadoresAWIP.Length;
                }
                // Only ZTWN parts turn on temVidrosChuva. ZTWC parts alone fill
                // vidroChuvaLimpoZTWC but leave the flag as it was.
                if (listZTWN.Count > 0)
                {
                        this.temVidrosChuva = true;
                        // Two ZTWN parts give vidroChuvaSmpMolhadaZTWN a length of 2 and raise
                        // temVidrosChuva.
                        this.vidroChuvaSmpMolhadaZTWN = listZTWN.ToArray();
                }
                if (listZTWC.Count > 0)
                {
                        // Nothing here matches ZTWC entries to ZTWN entries by index, and the two
                        // arrays can differ in length.
                        this.vidroChuvaLimpoZTWC = listZTWC.ToArray();
                }
                // The ON list alone decides here, and the OFF array is assigned even when empty.
                // For example, 2 AWBKXON parts and 0 AWBKXOFF parts give animarJanelasAWBK true
                // with janelasAWBKXOFF of length 0. The AWFR, AWD, AEM1 and ASU blocks below
                // follow the same rule.
                if (listAWBKXON.Count > 0)
                {
                        this.animarJanelasAWBK = true;
                        this.janelasAWBKXON = listAWBKXON.ToArray();
                        // ToArray on an empty list gives a zero-length array, not null, so
                        // janelasAWBKXOFF holds an array after this block.
                        this.janelasAWBKXOFF = listAWBKXOFF.ToArray();
                }
                if (listAWFRXON.Count > 0)
                {
                        this.animarJanelasAWFR = true;
                        this.janelasAWFRXON = listAWFRXON.ToArray();
                        // AWFR applies the ON-gated rule with its own flag, so it is independent
                        // of the AWBK result above.
                        this.janelasAWFRXOFF = listAWFRXOFF.ToArray();
                }
                if (listAWDXON.Count > 0)
                {
                        this.animarJanelasAWD = true;
                        // The AWD arrays are replaced as a pair whenever at least one AWDXON part
                        // was found.
                        this.janelasAWDXON = listAWDXON.ToArray();
                        this.janelasAWDXOFF = listAWDXOFF.ToArray();
                }
                if (listAEM1XON.Count > 0)
                {
                        this.animarTampaoAEM1 = true;
                        // Three AEM1XON parts and one AEM1XOFF part give tampoesAEM1XON a length
                        // of 3 and tampoesAEM1XOFF a length of 1.
                        this.tampoesAEM1XON = listAEM1XON.ToArray();
                        this.tampoesAEM1XOFF = listAEM1XOFF.ToArray();
                }
                if (listASUXON.Count > 0)
                {
                        this.animarParasolASU = true;
                        // With zero ASUXON parts, the flag and both arrays keep their previous
                        // values, even if ASUXOFF parts were found and already had colliders
                        // requested.
                        this.parasolASUXON = listASUXON.ToArray();
                        this.parasolASUXOFF = listASUXOFF.ToArray();
                }
                // Here the OFF list decides instead of an ON list. Without any ABLKXOFF part,
                // found ABLKXONR and ABLKXONL parts are not stored at all.
                if (listABLKXOFF.Count > 0)
                {
                        this.animarChaveDeSetaABLK = true;
                        // One ABLKXOFF, two ABLKXONR and zero ABLKXONL parts give the flag true
                        // and arrays of lengths 1, 2 and 0.
                        this.chaveSetaABLKXOFF = listABLKXOFF.ToArray();
                        this.chaveSetaABLKXONR = listABLKXONR.ToArray();
                        this.chaveSetaABLKXONL = listABLKXONL.ToArray();
                }
                // As with the turn signal lever, the OFF parts decide. AKEYXON1 and AKEYXON2 parts
                // are dropped when no AKEYXOFF part exists, although they already received
                // colliders during the scan.
                if (listAKEYXOFF.Count > 0)
                {
                        this.animarChaveIgnicaoAKEY = true;
                        // One AKEYXOFF part and one AKEYXON1 part give chaveAKEYON2 an empty array
                        // alongside one-element OFF and ON1 arrays.
                        this.chaveAKEYOFF = listAKEYXOFF.ToArray();
                        this.chaveAKEYON1 = listAKEYXON1.ToArray();
                        this.chaveAKEYON2 = listAKEYXON2.ToArray();
                }
                // Only AGB1 parts decide. Parts found for gears 2 to 6, R or N are discarded when
                // the model has no AGB1 part. Otherwise each gear array may be empty.
                if (listAGB1.Count > 0)
                {
                        this.animarCambioManual = true;
                        // For example, one AGB1 part and no AGBR part give cambioAGB1 a length of
                        // 1 and cambioAGBR a length of 0.
                        this.cambioAGB1 = listAGB1.ToArray();
                        this.cambioAGB2 = listAGB2.ToArray();
                        this.cambioAGB3 = listAGB3.ToArray();
                        this.cambioAGB4 = listAGB4.ToArray();
                        this.cambioAGB5 = listAGB5.ToArray();
                        this.cambioAGB6 = listAGB6.ToArray();
                        this.cambioAGBR = listAGBR.ToArray();
                        this.cambioAGBN = listAGBN.ToArray();
                }
                // This is a second way to turn on animarCambioManual. It fires when both AAURXOFF
                // and AAUNXOFF parts were found, even with no AGB parts at all. In that case the
                // cambioAGB arrays are not assigned by this method. AAUDXOFF is not part of this
                // test.
                if (this.cambioAAURXOFF != null && this.cambioAAUNXOFF != null)
                {
                        // The two AAU fields are not cleared before the scan, so values from an
                        // earlier call can satisfy this test. Because != here is
                        // UnityEngine.Object's operator, a destroyed renderer counts as null.
                        this.animarCambioManual = true;
                }
                // The turnstile array holds the Transforms collected as ATU1 parts, not renderers.
                if (listATU1.Count > 0)
                {
                        this.animarCatracaATU1 = true;
                        // Several ATU1 parts give several Transforms in catracaATU1, in the order
                        // of the pecas array.
                        this.catracaATU1 = listATU1.ToArray();
                }
                // Unlike the other groups, the MUIC parts set no flag. With no MUIC part,
                // multiplexAcesos keeps its previous value.
                if (listMUIC.Count > 0)
                {
                        // multiplexAcesos can contain null entries for MUIC parts that have no
                        // MeshRenderer.
                        this.multiplexAcesos = listMUIC.ToArray();
                }
        }
    }
}
