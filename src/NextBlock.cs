/*
 * Supplies the upcoming block numbers as a queue that is refilled in batches. Each batch is a
 * shuffled set of 0 to 17, so every number appears once per batch. The first three slots are the
 * visible preview. PushBlock takes slot 0, shifts the rest forward, and refills from slot 3 once
 * that slot is empty.
 */
using System;

namespace PENTOMINON {
    /// <summary>
    /// 次に表示されるブロックを生成するクラス
    /// </summary>
    class NextBlock {

        private const short DISPLAY_COUNT = 3;
        private const short NOT_DISPLAY_COUNT = 18;
        public short[] Next { get { return nextBlocks; } }
        /// <summary>
        /// The queue has 21 slots, and -1 marks an empty slot.
        /// </summary>
        private short[] nextBlocks = new short[DISPLAY_COUNT + NOT_DISPLAY_COUNT];
        private Random rnd;

        /// <summary>
        /// next 表示用ブロック (3つ)
        /// </summary>
        public NextBlock() {
            for (short i = 0; i < nextBlocks.Length; i++) {
                nextBlocks[i] = -1;
            }
            rnd = new Random(Environment.TickCount);
            // The first batch fills slots 0 to 17, leaving slots 18 to 20 empty.
            InsertBlocks(0, Shuffle(rnd, 18, 30));
        }

        /// <summary>
        /// 指定された配列を 渡された配列の offset の場所から 入れる
        /// </summary>
        private bool InsertBlocks(int offset, short[] blocks) {
            // A batch that would run past the end is rejected and nothing is written; 3 + 18 = 21
            // fits exactly.
            if (offset + blocks.Length > nextBlocks.Length) {
                // 範囲外アクセス
                return false;
            }
            for (int i = 0; i < blocks.Length; i++) {
                nextBlocks[offset + i] = blocks[i];
            }
            return true;
        }

        /// <summary>
        /// 要素を一つスライドさせて次のブロックを返す
        /// </summary>
        public short PushBlock() {
            short ret = nextBlocks[0];
            for (int i = 1 ; i < nextBlocks.Length; i++) {
                nextBlocks[i-1] = nextBlocks[i];
            }
            nextBlocks[nextBlocks.Length-1] = -1;
            // Slot 3 empties after 15 pushes of the first batch, leaving three blocks in the
            // preview, and the new batch then fills slots 3 to 20.
            if (nextBlocks[DISPLAY_COUNT] == -1) {
                InsertBlocks(DISPLAY_COUNT, Shuffle(rnd, 18, 30));
            }
            return ret;
        }

        /// <summary>
        /// 0 から nums-1 までの配列を作ってランダムシャッフル
        /// </summary>
        private short[] Shuffle(Random rnd, short nums, int shufflecount) {
            short[] blocks = new short[nums];
            for (short i = 0; i < nums; i++) {
                blocks[i] = i;
            }
            // Each pass swaps two random positions, which may be the same position; the result
            // stays a permutation of 0 to nums-1.
            for (int i = 0; i < shufflecount; i++) {
                int a = rnd.Next(nums);
                int b = rnd.Next(nums);
                short temp = blocks[a];
                blocks[a] = blocks[b];
                blocks[b] = temp;
            }
            return blocks;
        }
    }

}
